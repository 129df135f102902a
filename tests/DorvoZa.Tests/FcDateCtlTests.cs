/*
 * Drives an FcDateCtl on a shown Form the way a user would, with a fresh form for every test
 * because xUnit creates the class once per test. The constructor adds the control and a TextBox
 * that can take the focus away, shows the form and focuses the inner FcDate box, the control's
 * first child. Type and Key send window messages to that box, and Pump runs the message loop so
 * focus moves and opened calendars take effect before the asserts read Text and the value
 * properties. Dispose disposes the form together with the controls on it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DorvoZa.Control;
using Xunit;
using static DorvoZa.Tests.WindowMessages;
using DateBox = DorvoZa.Control.FcDate;

namespace DorvoZa.Tests
{
    /// <summary>FcDateCtl as a host uses it: on a shown Form, keys sent to its inner box as window messages.</summary>
    public class FcDateCtlTests : IDisposable
    {
        private readonly Form m_frm = new Form();
        private readonly FcDateCtl m_ctl = new FcDateCtl();
        private readonly TextBox m_next = new TextBox();
        private readonly DateBox m_box;

        public FcDateCtlTests()
        {
            // Top 60 puts the spare box below the date control; tests move focus to it to commit
            // by leaving, and check it after Enter.
            m_next.Top = 60;
            m_frm.Controls.Add(m_ctl);
            m_frm.Controls.Add(m_next);
            m_frm.Show();
            // DoEvents after Show lets handles and layout be created before the inner box is taken
            // and focused; Controls[0] must be the FcDate, or the cast throws.
            Application.DoEvents();
            m_box = (DateBox)m_ctl.Controls[0];
            m_box.Focus();
            Application.DoEvents();
        }

        public void Dispose()
        {
            m_frm.Dispose();
        }

        private void Type(string strKeys)
        {
            // Each character goes as WM_CHAR, so it passes through the box's key handling like
            // typed input instead of being set as Text; non-digits such as an era name go the same
            // way.
            foreach (char c in strKeys) Send(m_box, WM_CHAR, c);
        }

        private void Key(Keys eKey)
        {
            // Only WM_KEYDOWN is sent, with no WM_CHAR after it, so keys such as Enter and Delete
            // act through key-down handling alone.
            Send(m_box, WM_KEYDOWN, (int)eKey);
        }

        private static void Pump()
        {
            // Five rounds of DoEvents with 10 ms sleeps, about 50 ms in all, give posted messages
            // from focus changes and newly shown forms time to run.
            for (int i = 0; i < 5; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
        }

        private static string Today(string strFormat)
        {
            // InvariantCulture keeps "/" a literal slash; under another culture it would become
            // that culture's date separator.
            return DateTime.Today.ToString(strFormat, System.Globalization.CultureInfo.InvariantCulture);
        }

        // ----- 1. date entry -----

        [Fact]
        public void TypedDigitsBecomeTheFormattedDate()
        {
            Type("20240315");
            // Eight digits are read as yyyyMMdd; Enter commits them and the default format shows
            // them with slashes.
            Key(Keys.Enter);

            Assert.Equal("2024/03/15", m_ctl.Text);
            Assert.Equal(20240315, m_ctl.ValueNumberDate);
        }

        [Theory]
        [InlineData(DateBox.eDateFromat.YYYYNenMMGatsuDDNichi, "", "ValueDateTime", "2024年03月15日")]
        [InlineData(DateBox.eDateFromat.UserSetting, "yy-MM-dd HH:mm:ss", "ValueNumberDateTime", "24-03-15 13:05:09")]
        [InlineData(DateBox.eDateFromat.UserSetting, "dd.MM.YYYY w", "ValueNumberDate", "15.03.2024 金")]
        [InlineData(DateBox.eDateFromat.UserSetting, "tt hh時mm分", "ValueNumberTime", "PM 01時05分")]
        public void ValueSettersShowTheChosenFormat(DateBox.eDateFromat eFormat, string strCustom, string strSetter, string strExpected)
        {
            m_ctl.FC_DateFormat = eFormat;
            m_ctl.FC_DateFormatCustom = strCustom;
            switch (strSetter)
            {
                case "ValueDateTime": m_ctl.ValueDateTime = new DateTime(2024, 3, 15); break;
                case "ValueNumberDate": m_ctl.ValueNumberDate = 20240315; break;
                // The long holds yyyyMMddHHmmss, so 20240315130509 is 2024/03/15 13:05:09.
                case "ValueNumberDateTime": m_ctl.ValueNumberDateTime = 20240315130509L; break;
                default: m_ctl.ValueNumberTime = 130509; break;
            }
            Assert.Equal(strExpected, m_ctl.Text);
        }

        [Fact]
        public void TooFewTypedDigitsAreRefused()
        {
            Type("0315");
            // Four digits are too few for a date, so nothing is committed and the value stays
            // empty.
            Key(Keys.Enter);

            Assert.Null(m_ctl.ValueDateTime);
            Assert.Equal(0L, m_ctl.ValueNumberDateTime);
            Assert.Equal("", m_ctl.Text);
        }

        [Fact]
        public void RefusedEntryKeepsTheValueBefore()
        {
            m_ctl.ValueNumberDate = 20240315;
            m_box.SelectAll();
            // 2024 is a leap year, but February still ends on the 29th, so 20240230 is refused
            // when focus leaves.
            Type("20240230");
            m_next.Focus();             // leaving the box commits
            Pump();

            Assert.Equal(20240315, m_ctl.ValueNumberDate);
            Assert.Equal("2024/03/15", m_ctl.Text);
            // A setter given an impossible date, February 31, is refused as well and leaves the
            // earlier value.
            m_ctl.ValueNumberDateTime = 20240231000000L;
            Assert.Equal(20240315, m_ctl.ValueNumberDate);
        }

        [Fact]
        public void CustomFormatRejectedByIsCustomFormatIsRefused()
        {
            m_ctl.ValueNumberDate = 20240315;
            m_ctl.FC_DateFormat = DateBox.eDateFromat.UserSetting;     // grid order: format first, then custom
            m_ctl.FC_DateFormatCustom = "YYYY.MM.dd";
            string strMes;
            // The message IsCustomFormat gives for the same text is taken first, so the
            // exception's message can be checked to contain it.
            FcDateCommon.IsCustomFormat("YYYY/yy", out strMes);

            ArgumentException ex = Assert.Throws<ArgumentException>(() => m_ctl.FC_DateFormatCustom = "YYYY/yy");

            Assert.Contains(strMes, ex.Message);
            Assert.Equal("YYYY.MM.dd", m_ctl.FC_DateFormatCustom);
            Assert.Equal("2024.03.15", m_ctl.Text);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void EmptyBoxTakesTodayOnlyWithDefaultDate(bool bDefaultDate)
        {
            m_ctl.ValueNumberDate = 20240315;
            m_ctl.FC_DefaultDate = bDefaultDate;
            m_box.SelectAll();
            // Select all, then Delete, empties the box; Enter commits the empty text, and
            // FC_DefaultDate decides what it becomes.
            Key(Keys.Delete);
            Key(Keys.Enter);

            if (bDefaultDate)
            {
                Assert.Equal(DateTime.Today, m_ctl.ValueDateTime);
                Assert.Equal(Today("yyyy/MM/dd"), m_ctl.Text);
            }
            else
            {
                Assert.Null(m_ctl.ValueDateTime);
                Assert.Equal("", m_ctl.Text);
            }
        }

        // ----- 2. era and AM/PM -----

        [Theory]
        [InlineData(20190430, DateBox.eNengoSelect.LongName, "平成 31/04/30")]
        [InlineData(20190430, DateBox.eNengoSelect.ShortCut, "平 31/04/30")]
        [InlineData(19890107, DateBox.eNengoSelect.Symbol, "S 64/01/07")]
        public void EraFormatShowsTheJapaneseYear(int nDate, DateBox.eNengoSelect eNengo, string strExpected)
        {
            // 2019/04/30 is the last day of Heisei (year 31) and 1989/01/07 the last of Showa
            // (year 64), so these cases sit on era boundaries.
            m_ctl.FC_DateFormat = DateBox.eDateFromat.NG_jj_MM_dd;
            m_ctl.FC_NengoSelect = eNengo;
            m_ctl.ValueNumberDate = nDate;

            Assert.Equal(strExpected, m_ctl.Text);
        }

        [Fact]
        public void TypedEraYearIsReadInTheShownEra()
        {
            m_ctl.FC_DateFormat = DateBox.eDateFromat.NG_jj_MM_dd;
            m_ctl.ValueNumberDate = 20000101;                          // 平成 12
            m_box.SelectAll();
            // The era is typed as text before six digits jjMMdd, read as Heisei 31, April 30.
            Type("平成 310430");
            Key(Keys.Enter);

            Assert.Equal(20190430, m_ctl.ValueNumberDate);
        }

        [Theory]
        [InlineData(DateBox.eTimeZoneSelect.ENG, 133005, "PM 01:30:05")]
        [InlineData(DateBox.eTimeZoneSelect.JPN, 93005, "午前 09:30:05")]
        public void TimeZoneSelectChoosesTheAmPmText(DateBox.eTimeZoneSelect eZone, int nTime, string strExpected)
        {
            m_ctl.FC_DateFormat = DateBox.eDateFromat.tt_hh_mm_ss;
            m_ctl.FC_TimeZoneSelect = eZone;
            // 133005 is 13:30:05 and 93005 is 09:30:05 as HHmmss without the leading zero; the two
            // settings differ in the AM/PM word shown.
            m_ctl.ValueNumberTime = nTime;

            Assert.Equal(strExpected, m_ctl.Text);
        }

        // ----- 3. keys -----

        [Theory]
        [InlineData(20240131, 9, Keys.Up, "2024/02/01")]     // day, carried into the month
        [InlineData(20240331, 5, Keys.Down, "2024/02/29")]   // month, clamped to the last day
        [InlineData(20240229, 0, Keys.Up, "2025/02/28")]     // year
        public void UpDownChangesThePartUnderTheCaret(int nDate, int nCaret, Keys eKey, string strExpected)
        {
            m_ctl.ValueNumberDate = nDate;
            // In the "yyyy/MM/dd" text the year is at 0-3, the month at 5-6 and the day at 8-9, so
            // carets 0, 5 and 9 pick year, month and day.
            m_box.Select(nCaret, 0);
            Key(eKey);

            Assert.Equal(strExpected, m_ctl.Text);
        }

        [Fact]
        public void UpDownCarriesTimeIntoTheDate()
        {
            m_ctl.FC_DateFormat = DateBox.eDateFromat.YYYY_MM_dd_HH_mm_ss;
            m_ctl.ValueNumberDateTime = 20241231235959L;
            // In the 19-character "yyyy/MM/dd HH:mm:ss" text caret 18 is in the seconds, so one
            // second up from 23:59:59 carries through every part into the new year.
            m_box.Select(18, 0);
            Key(Keys.Up);

            Assert.Equal(20250101000000L, m_ctl.ValueNumberDateTime);
        }

        [Fact]
        public void ShiftChange2MovesTheCaretBetweenDateParts()
        {
            m_ctl.FC_ShiftKeyDateControl = DateBox.eKeyDateControl.Change_2;
            m_ctl.ValueNumberDate = 20240315;
            m_box.Select(0, 0);
            // ShiftKey alone, with no other key, moves the selection from the year to the month
            // digits at 5-6.
            Key(Keys.ShiftKey);

            Assert.Equal(5, m_box.SelectionStart);      // year -> month
            Assert.Equal(2, m_box.SelectionLength);
        }

        [Theory]
        [InlineData(DateBox.eKeyTimeControl.Change_2, 14, 11)]      // minute -> hour
        [InlineData(DateBox.eKeyTimeControl.InTheSecond, 14, 17)]   // minute -> second
        [InlineData(DateBox.eKeyTimeControl.False, 14, 14)]
        public void SpaceTimeSettingMovesTheCaretBetweenTimeParts(DateBox.eKeyTimeControl eTime, int nCaret, int nExpected)
        {
            m_ctl.FC_DateFormat = DateBox.eDateFromat.YYYY_MM_dd_HH_mm_ss;
            m_ctl.FC_SpaceKeyTimeControl = eTime;
            m_ctl.ValueNumberDateTime = 20240315134501L;
            m_box.Select(nCaret, 0);
            // In "2024/03/15 13:45:01" caret 14 is in the minutes, the hour starts at 11 and the
            // seconds at 17; the value check shows Space only moves the caret.
            Key(Keys.Space);

            Assert.Equal(nExpected, m_box.SelectionStart);
            Assert.Equal(20240315134501L, m_ctl.ValueNumberDateTime);
        }

        [Theory]
        [InlineData(DateBox.eKeyDateControl.Now)]
        [InlineData(DateBox.eKeyDateControl.None)]
        [InlineData(DateBox.eKeyDateControl.Calendar)]
        [InlineData(DateBox.eKeyDateControl.DrpoDownCalendar)]
        public void SpaceDateSettingDoesWhatItsNameSays(DateBox.eKeyDateControl eDate)
        {
            m_ctl.FC_SpaceKeyDateControl = eDate;
            m_ctl.ValueNumberDate = 20240315;
            m_box.Select(0, 0);
            Key(Keys.Space);
            Pump();

            // Both calendar settings open one owned form, and only the drop-down one sits at the
            // box's bottom-left in screen coordinates, so the other must be elsewhere; Now alone
            // changes the text to today.
            bool bCalendar = eDate == DateBox.eKeyDateControl.Calendar || eDate == DateBox.eKeyDateControl.DrpoDownCalendar;
            Assert.Equal(bCalendar ? 1 : 0, m_frm.OwnedForms.Length);
            Assert.Equal(eDate == DateBox.eKeyDateControl.Now ? Today("yyyy/MM/dd") : "2024/03/15", m_ctl.Text);
            if (bCalendar)
            {
                Point pt = m_frm.OwnedForms[0].Location;
                Point ptBox = m_box.PointToScreen(new Point(0, m_box.Height));
                Assert.Equal(eDate == DateBox.eKeyDateControl.DrpoDownCalendar, pt == ptBox);
            }
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void EnterMovesTheFocusOnlyWithEnterMove(bool bEnterMove)
        {
            m_ctl.FC_EnterMove = bEnterMove;
            Type("20240315");
            Key(Keys.Enter);
            Pump();

            // With EnterMove off, focus stays in the box, and the value is committed in both
            // cases.
            Assert.Equal(bEnterMove, m_next.Focused);
            Assert.Equal(20240315, m_ctl.ValueNumberDate);
        }

        [Fact]
        public void KeysReachTheHostThroughFcDateCtlKeyDown()
        {
            Keys eGot = Keys.None;
            object objSender = null;
            m_ctl.FcDateCtl_KeyDown += delegate (object sender, KeyEventArgs e) { eGot = e.KeyCode; objSender = sender; };
            Key(Keys.F5);

            Assert.Equal(Keys.F5, eGot);
            Assert.Same(m_box, objSender);
        }

        // ----- 4. buttons and calendar -----

        [Fact]
        public void CalendarButtonOpensTheCalendarAndAPickedDaySetsTheValue()
        {
            int nSelected = 0;
            m_box.Fc_CalendarSelected += delegate { nSelected++; };
            m_ctl.ValueNumberDateTime = 20240315093000L;
            // The box's Controls[0] is the calendar button and Controls[1] the event button; the
            // as-casts give null if that order changes.
            Button btn = m_box.Controls[0] as Button;                  // the calendar button
            Assert.True(btn.Visible);
            btn.PerformClick();
            Pump();

            Assert.Single(m_frm.OwnedForms);
            MonthCalendar cal = (MonthCalendar)m_frm.OwnedForms[0].Controls[0];
            // The calendar opens on the date of the value, without its time.
            Assert.Equal(new DateTime(2024, 3, 15), cal.SelectionStart);
            // click the day 2024/03/20 where the calendar itself draws it
            for (int y = 0; y < cal.Height; y++)
            {
                for (int x = 0; x < cal.Width; x++)
                {
                    // Where the calendar draws a day depends on its font and layout, so every
                    // pixel is hit-tested until the one showing 2024/03/20 is found.
                    MonthCalendar.HitTestInfo hit = cal.HitTest(x, y);
                    if (hit.HitArea != MonthCalendar.HitArea.Date || hit.Time != new DateTime(2024, 3, 20)) continue;
                    Click(cal, new Point(x, y));
                    y = cal.Height;
                    break;
                }
            }
            Pump();

            // The picked day replaces only the date: the time 09:30:00 is kept, the event fires
            // once and the calendar form is closed.
            Assert.Equal(20240320093000L, m_ctl.ValueNumberDateTime);
            Assert.Equal("2024/03/20", m_ctl.Text);
            Assert.Equal(1, nSelected);
            Assert.Empty(m_frm.OwnedForms);
        }

        [Fact]
        public void EventButtonRaisesItsEventAtTheRightEdge()
        {
            int nClicked = 0;
            m_box.Fc_ButtonClick += delegate { nClicked++; };
            m_ctl.FC_EventBtn = true;
            Button btn = m_box.Controls[1] as Button;                  // the event button

            btn.PerformClick();
            Assert.Equal(1, nClicked);
            // The button's left edge sits one client height in from the right edge of the box's
            // client area.
            Assert.Equal(m_box.ClientSize.Width - m_box.ClientSize.Height, btn.Left);
        }

        // ----- 5. FcDateCtl as a control -----

        [Theory]
        [InlineData(FcDateCtl.eVerticalAlign.Top)]
        [InlineData(FcDateCtl.eVerticalAlign.Center)]
        [InlineData(FcDateCtl.eVerticalAlign.Bottom)]
        public void VerticalAlignAndMarginsPlaceTheBox(FcDateCtl.eVerticalAlign eAlign)
        {
            int nHeight = m_box.Height;
            m_ctl.Size = new Size(200, 40);
            m_ctl.MarginLeft = 10;
            m_ctl.MarginRight = 5;
            m_ctl.VerticalAlign = eAlign;

            // Expected top is 2 for Top, (40 - h - 2) / 2 for Center and 40 - h - 2 for Bottom,
            // with h the box height and integer division: a box 20 high gives 2, 9 and 18. Width
            // is 200 - 10 - 5 = 185.
            int nTop = eAlign == FcDateCtl.eVerticalAlign.Top ? 2
                     : eAlign == FcDateCtl.eVerticalAlign.Center ? (40 - nHeight - 2) / 2 : 40 - nHeight - 2;
            Assert.Equal(new Rectangle(10, nTop, 185, nHeight), m_box.Bounds);
        }

        [Fact]
        public void DisablingGreysTheBox()
        {
            m_ctl.BackColor = Color.LightYellow;
            m_ctl.Enabled = false;
            // Disabled shows WhiteSmoke, and enabling again gives back the control's LightYellow.
            Assert.Equal(Color.WhiteSmoke, m_box.BackColor);
            m_ctl.Enabled = true;
            Assert.Equal(Color.LightYellow, m_box.BackColor);

            // Disabled before it is first shown: grey when shown, the box's colour once enabled.
            using (Form frm = new Form())
            {
                FcDateCtl ctl = new FcDateCtl { Enabled = false };
                frm.Controls.Add(ctl);
                frm.Show();
                Application.DoEvents();
                Assert.Equal(Color.WhiteSmoke, ctl.Controls[0].BackColor);
                ctl.Enabled = true;
                // This control never had BackColor set, so enabling it shows White.
                Assert.Equal(Color.White, ctl.Controls[0].BackColor);
            }
        }

        // Mono scales the control for AutoScaleMode.Font after FontChanged; the box keeps the layout SizeChanged gives.
        [Fact]
        public void FontChangeLaysTheBoxOutAsSizeChangedDoes()
        {
            m_ctl.Font = new Font("IPAGothic", 16);

            Size sz = m_ctl.Size;
            // Expected are a 6-pixel left margin, a width 9 less than the control, and the box
            // centred by the same (height - box - 2) / 2 as Center, measured after Mono's rescale.
            Assert.Equal(new Rectangle(6, (sz.Height - m_ctl.Font.Height - 2) / 2, sz.Width - 9, m_box.Height), m_box.Bounds);
        }

        [Fact]
        public void UpDownDoesNothingWhenDisabled()
        {
            m_ctl.FC_UpDownEnable = false;
            m_ctl.ValueNumberDate = 20240131;
            // Caret 9 is in the day digits, which Up would turn into 2024/02/01 if up/down were
            // enabled.
            m_box.Select(9, 0);
            Key(Keys.Up);

            Assert.Equal(20240131, m_ctl.ValueNumberDate);
        }

        [Fact]
        public void ReadOnlyBlocksTypingAndKeys()
        {
            m_ctl.ValueNumberDate = 20240315;
            // ReadOnly is set after the value, so typing, Up and Enter must all leave the text and
            // value unchanged.
            m_ctl.ReadOnly = true;
            m_box.SelectAll();
            Type("20250101");
            m_box.Select(9, 0);
            Key(Keys.Up);
            Key(Keys.Enter);

            Assert.Equal("2024/03/15", m_ctl.Text);
            Assert.Equal(20240315, m_ctl.ValueNumberDate);
        }
    }
}
