using System;
using System.Windows.Forms;
using DorvoZa.Control;
using Xunit;

namespace DorvoZa.Tests
{
    public class FcDateCtlTests
    {
        [Fact]
        public void SettingValueNumberDateReadsBack()
        {
            using (FcDateCtl ctl = new FcDateCtl())
            {
                ctl.ValueNumberDate = 20240315;
                Assert.Equal(20240315, ctl.ValueNumberDate);
            }
        }
    }
}
