/*
 * Wraps one ADODB connection and one recordset so a grid can run SQL text, step through the rows
 * and read field values, and adds conversion helpers that turn failed conversions into 0 or "".
 * Open closes any current recordset and then opens the query on the shared connection, so only one
 * result set is live at a time. The move, read, count and sort methods first check that the
 * recordset is open and otherwise return false, null, "", -1 or do nothing instead of calling ADO.
 * UnConnectionDataBase closes the recordset before the connection.
 */
using System;

namespace DorvoZa.Control
{
    /// <summary>
    /// FcGrid에서 DB에 액세스 할 수 있도록하는 클래스입니다.
    /// </summary>
    class FcGrid_DBAccess
    {
        private String m_currentFolder;
        private ADODB.Connection  m_cnn = new ADODB.ConnectionClass();
        private ADODB.Recordset   m_rs  = new ADODB.RecordsetClass();

        public FcGrid_DBAccess()
        {
            m_currentFolder = System.Windows.Forms.Application.StartupPath;
        }

        #region Property
        /// <summary>
        /// Returns the same connection the recordset opens against, so callers that open it or
        /// start transactions on it affect every later Open.
        /// </summary>
        public ADODB.Connection GetConnection
        {
            get
            {
                return m_cnn;
            }
        }

        public ADODB.Recordset SetRecordset
        {
            set
            {
                m_rs = value;
            }
        }
        #endregion

        public bool ConnectionDataBase()
        {
            return false;
        }

        public void UnConnectionDataBase()
        {
            // Closes the recordset first so it is not left open over a connection that is being
            // closed.
            Close();

            if (m_cnn.State != (int)ADODB.ObjectStateEnum.adStateClosed)
                (m_cnn as ADODB._Connection).Close();
        }

        public void BeginTrans()
        {
            // Transactions belong to the whole connection, so each Open run between BeginTrans and
            // CommitTrans or RollbackTrans is inside it.
            m_cnn.BeginTrans();
        }

        public void CommitTrans()
        {
            m_cnn.CommitTrans();
        }

        public void RollbackTrans()
        {
            m_cnn.RollbackTrans();
        }

        public bool Open(String strSQL)
        {
            bool bOk = true;

            try
            {
                /// 쿼리를 실행하기전에 기존에 열린 레코드셋이 있다면 닫는다. (이전 쿼리의 잔재가 남아있는 경우를 방지하기위해서.)
                Close();

                // adOpenUnspecified leaves the cursor type to the provider, adLockOptimistic locks
                // rows only when an update is saved, and adCmdText treats strSQL as command text.
                // If this throws, the message is shown and false returned, and the recordset stays
                // closed because Close already ran.
                m_rs.Open(strSQL, m_cnn, ADODB.CursorTypeEnum.adOpenUnspecified, ADODB.LockTypeEnum.adLockOptimistic, (int)ADODB.CommandTypeEnum.adCmdText);
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message);
                bOk = false;
            }
            return bOk;
           
        }

        public void Close()
        {
            // The state check lets this be called before every query and on disconnect without
            // failing on an already closed recordset.
            if (m_rs.State != (int)ADODB.ObjectStateEnum.adStateClosed)
            {
                m_rs.Close();
            }
        }

        public bool MoveFirst()
        {
            bool bOk = true;

            // True here only means the recordset was open, not that a row is current; moving past
            // the last row sets EOF, which callers check with EOF().
            if (m_rs.State != (int)ADODB.ObjectStateEnum.adStateClosed)
            {
                m_rs.MoveFirst();
            }
            else
            {
                bOk = false;
            }

            return bOk;
        }

        public bool MoveNext()
        {
            bool bOk = true;

            if (m_rs.State != (int)ADODB.ObjectStateEnum.adStateClosed)
            {
                m_rs.MoveNext();
            }
            else
            {
                bOk = false; 
            }

            return bOk;
        }

        public bool MovePrevious()
        {
            bool bOk = true;

            if (m_rs.State != (int)ADODB.ObjectStateEnum.adStateClosed)
            {
                m_rs.MovePrevious();
            }
            else
            {
                bOk = false;
            }
            return bOk;
        }

        public bool MoveAbsolutePosition(int nRecNo)
        {
            bool bOk = true;

            if (m_rs.State != (int)ADODB.ObjectStateEnum.adStateClosed)
            {
                // ADO positions are 1-based, so nRecNo 3 selects the third record; the cast passes
                // the number straight through.
                m_rs.AbsolutePosition = (ADODB.PositionEnum)nRecNo;
            }
            else
            {
                bOk = false;
            }

            return bOk;
        }

        public bool Move(int nRecNo)
        {
            bool bOk = true;

            if (m_rs.State != (int)ADODB.ObjectStateEnum.adStateClosed)
            {
                // Move is relative to the current record: nRecNo -2 goes back two rows and 1 acts
                // like MoveNext.
                m_rs.Move(nRecNo, null);
            }
            else
            {
                bOk = false;
            }
            return bOk;
        }

        public bool EOF()
        {
            // A closed recordset reports true, so a loop running while EOF() is false ends at once
            // instead of reading.
            bool bOk = true;
            if (m_rs.State != (int)ADODB.ObjectStateEnum.adStateClosed)
            {
                bOk = m_rs.EOF;
            }
            return bOk;
        }

        public Object OReader(String strFieldName)
        {
            Object objData = null;

            if (m_rs.State != (int)ADODB.ObjectStateEnum.adStateClosed)
            {
                // Returns the raw field value, which may be DBNull; an unknown field name throws
                // here, unlike Reader.
                objData = m_rs.Fields[strFieldName].Value;
            }
            return objData;
        }

        public String Reader(String strFieldName)
        {
            String strData = "";

            if (m_rs.State != (int)ADODB.ObjectStateEnum.adStateClosed)
            {
                try
                {
                    // DBNull converts to "", and any error such as an unknown field name also
                    // gives "", so "" does not tell an empty value from a failure.
                    strData = Convert.ToString(m_rs.Fields[strFieldName].Value);
                }
                catch (Exception)
                {
                    strData = "";
                }
            }
            return strData;
        }

        public Int32 RecordCount()
        {
            // ADO also reports -1 when the provider cannot count rows, so -1 does not only mean
            // the recordset is closed.
            Int32 nCnt = -1;
            if (m_rs.State != (int)ADODB.ObjectStateEnum.adStateClosed)
            {
                nCnt = m_rs.RecordCount;
            }

            return nCnt;
        }

        public void SortRecord(String strSort)
        {
            if (m_rs.State != (int)ADODB.ObjectStateEnum.adStateClosed)
            {
                m_rs.Sort = strSort;
            }
        }

        public Decimal ConvToDecimal(Object objData)
        {
            Decimal dec = 0;

            try
            {
                // Null converts to 0, while DBNull or text such as "abc" throws and the caught
                // exception leaves 0; "12.5" gives 12.5.
                dec = Convert.ToDecimal(objData);
            }
            catch (Exception)
            {
            }

            return dec;
        }

        public Decimal ConvToDecimal(String strText)
        {
            Decimal dec = 0;

            try
            {
                // Text is parsed with the current culture's number format, so the decimal
                // separator depends on the machine's settings.
                dec = Convert.ToDecimal(strText);
            }
            catch (Exception)
            {
            }

            return dec;
        }

        public Double ConvToDouble(Object objData)
        {
            Double dbl = 0;

            try
            {
                // Same rules as the decimal version: null gives 0 and anything unconvertible gives
                // 0.
                dbl = Convert.ToDouble(objData);
            }
            catch (Exception)
            {
            }

            return dbl;
        }

        public Double ConvToDouble(String strText)
        {
            Double dbl = 0;

            try
            {
                dbl = Convert.ToDouble(strText);
            }
            catch (Exception)
            {
            }

            return dbl;
        }

        public Int64 ConvToLong(Object objData)
        {
            Int64 l = 0;

            try
            {
                // Goes through ConvToDecimal as ConvToInt does, but keeps the full Int64 range;
                // anything unconvertible or out of that range gives 0.
                l = Convert.ToInt64(ConvToDecimal(objData));
            }
            catch (Exception)
            {
            }

            return l;
        }

        public Int64 ConvToLong(String strText)
        {
            Int64 l = 0;

            try
            {
                // Text is parsed as a decimal first, so "12.7" becomes 13, and halves round to
                // even: "12.5" gives 12.
                l = Convert.ToInt64(ConvToDecimal(strText));
            }
            catch (Exception)
            {
            }

            return l;
        }

        public Int32 ConvToInt(Object objData)
        {
            Int32 n = 0;

            try
            {
                // Decimal to Int32 rounds halves to even (2.5 gives 2, 3.5 gives 4); values beyond
                // the Int32 range throw OverflowException, which is caught and leaves 0.
                n = Convert.ToInt32(ConvToDecimal(objData));
            }
            catch (Exception)
            {
            }

            return n;
        }

        public Int32 ConvToInt(String strText)
        {
            Int32 n = 0;

            try
            {
                n = Convert.ToInt32(ConvToDecimal(strText));
            }
            catch (Exception)
            {
            }

            return n;
        }


        public String ConvToString(decimal decData)
        {
            String str = "";

            try
            {
                str = Convert.ToString(decData);
            }
            catch (Exception)
            {
            }

            return str;
        }

        public String ConvToString(Object objData)
        {
            String str = "";

            try
            {
                // Null and DBNull both come back as "", so the result is never null.
                str = Convert.ToString(objData);
            }
            catch (Exception)
            {
            }

            return str;
        }

        public String ConvToString(double dblData)
        {
            String str = "";

            try
            {
                str = Convert.ToString(dblData);
            }
            catch (Exception)
            {
            }

            return str;
        }

        public String ConvToString(long lData)
        {
            String str = "";

            try
            {
                str = Convert.ToString(lData);
            }
            catch (Exception)
            {
            }

            return str;
        }

        public String ConvToString(int nData)
        {
            String str = "";

            try
            {
                str = Convert.ToString(nData);
            }
            catch (Exception)
            {
            }

            return str;
        }
    }
}
