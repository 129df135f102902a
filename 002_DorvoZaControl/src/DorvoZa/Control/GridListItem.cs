/*
 * Two public lists, one of IDs and one of display strings, make up a combo box list pattern.
 */
using System.Collections.Generic;

namespace DorvoZa.Control
{
    /// <summary>
    /// コンボボックスのリストパターン（同じ番号の ID と表示文字列）
    /// </summary>
    public class GridListItem
    {
        public List<string> lstStrId = new List<string>();
        public List<string> lstStrData = new List<string>();
    }
}
