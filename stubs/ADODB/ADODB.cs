// Stand-in for ADODB (the ActiveX Data Objects COM interop assembly, which Mono cannot use): only the
// members FcGrid calls, plus Connection.Open for a host. It does the work through System.Data: the
// connection string names an ADO.NET provider that the runtime registers, for example
// "Provider=Mono.Data.Sqlite;Data Source=/path/file.db"; a recordset runs its SQL there and holds the rows.
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace ADODB
{
    public enum ObjectStateEnum { adStateClosed = 0, adStateOpen = 1 }
    public enum CursorTypeEnum { adOpenUnspecified = -1 }
    public enum LockTypeEnum { adLockOptimistic = 3 }
    public enum CommandTypeEnum { adCmdText = 1 }
    public enum PositionEnum { }

    public interface _Connection
    {
        int State { get; }
        void Open(string ConnectionString);
        void Close();
        int BeginTrans();
        void CommitTrans();
        void RollbackTrans();
    }

    public interface Connection : _Connection { }

    public class ConnectionClass : Connection
    {
        internal DbConnection m_cDb;
        internal DbTransaction m_cTrans;

        public int State
        {
            get { return (int)(m_cDb == null ? ObjectStateEnum.adStateClosed : ObjectStateEnum.adStateOpen); }
        }

        /// <summary>Opens the provider named by "Provider=" with the rest of the string.</summary>
        public void Open(string ConnectionString)
        {
            DbConnectionStringBuilder cBuilder = new DbConnectionStringBuilder();
            cBuilder.ConnectionString = ConnectionString;
            string strProvider = Convert.ToString(cBuilder["Provider"]);
            cBuilder.Remove("Provider");
            DbConnection cDb = DbProviderFactories.GetFactory(strProvider).CreateConnection();
            cDb.ConnectionString = cBuilder.ConnectionString;
            cDb.Open();
            m_cDb = cDb;
        }

        public void Close()
        {
            m_cDb.Close();
            m_cDb = null;
            m_cTrans = null;
        }

        public int BeginTrans()
        {
            m_cTrans = m_cDb.BeginTransaction();
            // Always 1 in this stub; ADO returns the nesting level of the new transaction.
            return 1;
        }

        public void CommitTrans()
        {
            m_cTrans.Commit();
            m_cTrans = null;
        }

        public void RollbackTrans()
        {
            m_cTrans.Rollback();
            m_cTrans = null;
        }
    }

    public interface Field
    {
        object Value { get; }
    }

    public interface Fields
    {
        Field this[object Index] { get; }
    }

    public interface Recordset
    {
        int State { get; }
        PositionEnum AbsolutePosition { set; }
        bool EOF { get; }
        Fields Fields { get; }
        int RecordCount { get; }
        string Sort { set; }
        void Open(object Source, object ActiveConnection, CursorTypeEnum CursorType, LockTypeEnum LockType, int Options);
        void Close();
        void MoveFirst();
        void MoveNext();
        void MovePrevious();
        void Move(int NumRecords, object Start);
    }

    public class RecordsetClass : Recordset, Fields
    {
        private class FieldValue : Field
        {
            public object Value { get; set; }
        }

        private List<string> m_lstName;
        private List<object[]> m_lstRowsRead;
        private List<object[]> m_lstRows;
        private int m_nPos;

        public int State
        {
            get { return (int)(m_lstRows == null ? ObjectStateEnum.adStateClosed : ObjectStateEnum.adStateOpen); }
        }

        /// <summary>Runs the SQL on the connection and holds its rows; the current record is the first.</summary>
        public void Open(object Source, object ActiveConnection, CursorTypeEnum CursorType, LockTypeEnum LockType, int Options)
        {
            // CursorType, LockType and Options are ignored: all rows are read into memory at once,
            // and the recordset has no members to change them.
            ConnectionClass cCnn = (ConnectionClass)ActiveConnection;
            using (DbCommand cCmd = cCnn.m_cDb.CreateCommand())
            {
                cCmd.CommandText = Convert.ToString(Source);
                cCmd.Transaction = cCnn.m_cTrans;
                using (DbDataReader cReader = cCmd.ExecuteReader())
                {
                    m_lstName = new List<string>();
                    for (int i = 0; i < cReader.FieldCount; i++)
                    {
                        m_lstName.Add(cReader.GetName(i));
                    }
                    m_lstRowsRead = new List<object[]>();
                    while (cReader.Read())
                    {
                        object[] objRow = new object[cReader.FieldCount];
                        cReader.GetValues(objRow);
                        m_lstRowsRead.Add(objRow);
                    }
                }
            }
            m_lstRows = m_lstRowsRead;
            m_nPos = 0;
        }

        public void Close()
        {
            m_lstRows = null;
        }

        public bool EOF { get { return m_nPos >= m_lstRows.Count; } }

        public int RecordCount { get { return m_lstRows.Count; } }

        /// <summary>1-based number of the current record.</summary>
        public PositionEnum AbsolutePosition
        {
            set { m_nPos = (int)value - 1; }
        }

        public void MoveFirst() { m_nPos = 0; }

        public void MoveNext() { Move(1, null); }

        public void MovePrevious() { Move(-1, null); }

        /// <summary>Moves from the current record; stops at BOF (-1) or EOF (RecordCount).</summary>
        public void Move(int NumRecords, object Start)
        {
            // Stops at -1 or RecordCount without error and ignores Start; ADO raises an error on
            // moving forward at EOF or back at BOF, and takes Start as a bookmark.
            m_nPos = Math.Max(-1, Math.Min(m_lstRows.Count, m_nPos + NumRecords));
        }

        public Fields Fields { get { return this; } }

        /// <summary>The current record's field, by name (any case).</summary>
        public Field this[object Index]
        {
            get
            {
                // Only names work: an ordinal index fails the string cast, whereas ADO's Fields
                // accepts either a name or a number.
                int nCol = ColumnIndex((string)Index);
                if (nCol < 0) throw new ArgumentException("Item cannot be found: " + Index);
                return new FieldValue { Value = m_lstRows[m_nPos][nCol] };
            }
        }

        private int ColumnIndex(string strName)
        {
            for (int i = 0; i < m_lstName.Count; i++)
            {
                if (string.Equals(m_lstName[i], strName, StringComparison.OrdinalIgnoreCase)) return i;
            }
            return -1;
        }

        /// <summary>"column ASC|DESC" re-orders the rows read (a stable sort).</summary>
        public string Sort
        {
            set
            {
                // Takes exactly one column and a direction word; ADO also takes several
                // comma-separated keys, defaults to ascending, and restores the original order for
                // an empty string, which throws here.
                string[] strWords = value.Split(' ');
                int nCol = ColumnIndex(strWords[0]);
                if (nCol < 0) throw new ArgumentException("Item cannot be found: " + strWords[0]);
                int nSign = strWords[1] == "DESC" ? -1 : 1;
                m_lstRows = new List<object[]>(m_lstRowsRead);
                for (int i = 1; i < m_lstRows.Count; i++)
                {
                    object[] objRow = m_lstRows[i];
                    int j = i - 1;
                    while (j >= 0 && Compare(m_lstRows[j][nCol], objRow[nCol]) * nSign > 0)
                    {
                        m_lstRows[j + 1] = m_lstRows[j];
                        j--;
                    }
                    m_lstRows[j + 1] = objRow;
                }
            }
        }

        /// <summary>Nulls first, numbers by value, everything else as text.</summary>
        private static int Compare(object x, object y)
        {
            bool bNullX = x == null || x is DBNull;
            bool bNullY = y == null || y is DBNull;
            if (bNullX || bNullY) return bNullX.CompareTo(bNullY) * -1;
            if (IsNumber(x) && IsNumber(y)) return Convert.ToDecimal(x).CompareTo(Convert.ToDecimal(y));
            if (x is DateTime && y is DateTime) return ((DateTime)x).CompareTo((DateTime)y);
            return string.CompareOrdinal(Convert.ToString(x), Convert.ToString(y));
        }

        private static bool IsNumber(object o)
        {
            return o is int || o is long || o is short || o is byte || o is decimal || o is double || o is float;
        }
    }
}
