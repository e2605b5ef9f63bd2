/*
 * Wraps an OLE DB connection to a file-based database whose path is given at construction, turning
 * table names, column lists and parameter containers into SQL strings. Most calls build a fresh
 * command through makecommand, open its connection for a single execution and close it again. The
 * bulk-insert methods instead keep one open command across initiateBulkinsert, repeated
 * InsertBulkRecord calls and closeBulkinsert, in that order. Both GetQuery overloads put their
 * results into one shared DataSet, under a table name the caller gives or a generated one such as
 * R1 or R2.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;

namespace VISSIMConvertor.classes
{
    public class BaseDataAccess
    {
        /// <summary>
        /// Both GetQuery overloads fill this DataSet, so tables from earlier queries stay in it for
        /// the life of the object.
        /// </summary>
        private System.Data.DataSet _ResultDataset = new System.Data.DataSet();
        /// <summary>
        /// Holds the last value read by GetRecordCount; until then it is a bare object.
        /// </summary>
        private System.Object _ResultScalar = new System.Object();
        public String strdbpath;
        /// <summary>
        /// Counter behind randomtableName; it starts at 1 and rises by one for each generated name.
        /// </summary>
        public int intRandomTblNumber = 1;
        private static readonly Random theRandom = new Random();


        public BaseDataAccess(String strdbpath)
        {
            this.strdbpath = strdbpath;
        }

        public System.Data.DataSet ResultDataset
        {
            get
            {
                return _ResultDataset;
            }
        }
        public Object ResultScalar
        {
            get
            {
                return _ResultScalar;
            }
        }

        /// <summary>
        /// Returns a command bound to a new connection that is still closed. Callers open and close
        /// it themselves, except data adapters, which open a closed connection for Fill and close
        /// it again.
        /// </summary>
        public OleDbCommand makecommand()
        {
            String connection = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + strdbpath + ";Persist Security Info=True";

            OleDbConnection ole = new OleDbConnection();
            OleDbCommand sc = new OleDbCommand();
            ole.ConnectionString = connection;
            sc.Connection = ole;

            return sc;
        }

        public void InsertRecord(String TblName, RalnerixParameterContainer OleParameters)
        {
            String sql = "INSERT INTO [" + TblName + "] (";
            String valuestr = " VALUES (";

            foreach (OleDbParameter dp in OleParameters.Parameters)
            {
                sql = sql + "["+dp.SourceColumn + "],";
                valuestr = valuestr + dp.ParameterName + ",";
            }


            // Drops the trailing comma left by the loop before the closing parenthesis is added.
            sql = sql.Remove(sql.Length - 1, 1);
            valuestr = valuestr.Remove(valuestr.Length - 1, 1);
            sql = sql + ")";
            valuestr = valuestr + ")";

            this.ExecuteNonQuery(sql + valuestr, OleParameters);
        }

        /// <summary>
        /// Checked by closeBulkinsert before it closes anything.
        /// </summary>
        public bool hasInitiatedBulckInsert;
        public OleDbCommand Bulkcomand;
        /// <summary>
        /// Opens the connection and fixes the INSERT text once. The container here only supplies
        /// column and placeholder names; values come later, row by row, through InsertBulkRecord.
        /// The connection stays open until closeBulkinsert.
        /// </summary>
        public void initiateBulkinsert(String TblName, RalnerixParameterContainer SQLParas)
        {
            Bulkcomand = makecommand();
            Bulkcomand.Connection.Open();

            String sql = "INSERT INTO [" + TblName + "] (";
            String valuestr = " VALUES (";

            foreach (OleDbParameter dp in SQLParas.Parameters)
            {
                sql = sql + "[" + dp.SourceColumn + "],";
                valuestr = valuestr + dp.ParameterName + ",";
            }
            sql = sql.Remove(sql.Length - 1, 1);
            valuestr = valuestr.Remove(valuestr.Length - 1, 1);
            sql = sql + ")";
            valuestr = valuestr + ")";

            Bulkcomand.CommandText = sql + valuestr;

        }

        /// <summary>
        /// Clear detaches the previous row's parameter objects, since an OleDbParameter can belong
        /// to only one collection. Each container must list its columns in the same order as the
        /// one given to initiateBulkinsert, because OLE DB binds parameters by position.
        /// </summary>
        public void InsertBulkRecord(RalnerixParameterContainer SQLParas)
        {
            Bulkcomand.Parameters.Clear();

            foreach (OleDbParameter dp in SQLParas.Parameters)
            {
                Bulkcomand.Parameters.Add(dp);
            }

            Bulkcomand.ExecuteNonQuery();
        }
        public void closeBulkinsert()
        {
            // Closes only when the flag is set and the connection is still open, so a repeated
            // call does nothing.
            if (this.hasInitiatedBulckInsert && (Bulkcomand.Connection.State != System.Data.ConnectionState.Closed))
            {
                Bulkcomand.Connection.Close();
                Bulkcomand.Dispose();
            }
        }



        public void UpdateRecord(String TblName,
                                 RalnerixParameterContainer OleParameters,
                                 String PkFieldName,
                                 Object PkFieldValue, OleDbType dbFiledType = OleDbType.Integer)
        {

            String Sql = "UPDATE " + TblName + " SET ";

            foreach (OleDbParameter dp in OleParameters.Parameters)
            {
                Sql = Sql + dp.SourceColumn + "=" + dp.ParameterName + ",";
            }

            Sql = Sql.Remove(Sql.Length - 1, 1);

            // The key parameter is appended to the caller's own container after the SET
            // parameters, matching the WHERE clause that comes last, since OLE DB binds by
            // position. The passed container is changed by this call.
            OleParameters.addparameter(PkFieldName, dbFiledType, PkFieldValue, "@PkFieldValue");

            Sql = Sql + " WHERE " + PkFieldName + "=@PkFieldValue";

            this.ExecuteNonQuery(Sql, OleParameters);

        }

        public void DeleteRecord(String TblName,
                                 String PkFieldName,
                                 Object PkFieldValue, OleDbType Coltype = OleDbType.Integer)
        {
            // The key is passed as a parameter, and Coltype must match the key column; the default
            // is integer.
            String Sql = "DELETE  FROM " + TblName + " WHERE " + PkFieldName + "=@PkFieldValue";

            RalnerixParameterContainer Psqlparas = new RalnerixParameterContainer();

            Psqlparas.addparameter(PkFieldName, Coltype, PkFieldValue, "@PkFieldValue");

            this.ExecuteNonQuery(Sql, Psqlparas);

        }

        /// <summary>
        /// The connection is closed in finally even if execution throws; the parameter objects stay
        /// attached to this command afterwards.
        /// </summary>
        public void ExecuteNonQuery(String SqlQueryString, RalnerixParameterContainer OleParameters)
        {

            OleDbCommand sc = makecommand();


            foreach (OleDbParameter dp in OleParameters.Parameters)
            {
                sc.Parameters.Add(dp);

            }

            sc.CommandText = SqlQueryString;

            sc.Connection.Open();
            try
            {
                sc.ExecuteNonQuery();
            }
            finally
            {
                sc.Connection.Close();
            }

        }

        public void ExecuteNonQuery(String SqlQueryString)
        {

            OleDbCommand sc = makecommand();


            sc.CommandText = SqlQueryString;

            sc.Connection.Open();
            try
            {
                sc.ExecuteNonQuery();
            }
            finally
            {
                sc.Connection.Close();
            }
        }

        /// <summary>
        /// If a table of that name already exists in the shared DataSet, Fill adds rows to it. An
        /// empty name gets a freshly generated name, so the result stands alone.
        /// </summary>
        public System.Data.DataTable GetQuery(String SqlQueryString, RalnerixParameterContainer OleParameters, String SrcTable = "")
        {

            OleDbCommand sc = makecommand();


            foreach (OleDbParameter dp in OleParameters.Parameters)
            {

                sc.Parameters.Add(dp);

            }

            sc.CommandText = SqlQueryString;


            OleDbDataAdapter adapter = new OleDbDataAdapter(sc);

            if (string.IsNullOrEmpty(SrcTable))
                SrcTable = randomtableName();



            adapter.Fill(_ResultDataset, SrcTable);

            return _ResultDataset.Tables[SrcTable];

        }

        public System.Data.DataTable getTableNames()
        {

            OleDbCommand sc = makecommand();
            sc.Connection.Open();
            
            // The restrictions are catalog, schema, table name and table type; the fourth, TABLE,
            // leaves out views and system tables.
            System.Data.DataTable tables = sc.Connection.GetSchema("tables", new string[] { null, null, null, "TABLE" });
            sc.Connection.Close();
            return tables;

        }

        public System.Data.DataTable GetQuery(String SqlQueryString, String SrcTable = "")
        {

            OleDbCommand sc = makecommand();
            sc.CommandText = SqlQueryString;


            OleDbDataAdapter adapter = new OleDbDataAdapter(sc);

            if (string.IsNullOrEmpty(SrcTable))
                SrcTable = randomtableName();



            adapter.Fill(_ResultDataset, SrcTable);

            return _ResultDataset.Tables[SrcTable];
        }

        /// <summary>
        /// With isDesc set, the text ends with ORDER BY SortField Desc.
        /// </summary>
        public System.Data.DataTable GetAll(String TblName, String SortField, String SrcTable = "", bool isDesc = false)
        {


            String Sql = "SELECT *  FROM " + TblName + " ORDER BY " + SortField;

            if (isDesc)
                Sql = Sql + " Desc ";

            return this.GetQuery(Sql, SrcTable);
        }

        public System.Data.DataTable GetByID(String TblName,
                                                 String PkFieldName,
                                                 Object PkFieldValue, OleDbType dbFiledType = OleDbType.Integer)
        {

            String Sql = "SELECT *  FROM " + TblName + " WHERE " + PkFieldName + "=@PkFieldValue";

            RalnerixParameterContainer Psqlparas = new RalnerixParameterContainer();

            Psqlparas.addparameter(PkFieldName, dbFiledType, PkFieldValue, "@PkFieldValue");

            // An empty table name makes GetQuery generate a new one, so each lookup returns its
            // own table.
            return this.GetQuery(Sql, Psqlparas, "");
        }
        public System.Data.DataTable GetByCriteria(String TblName,
                                                       String CriteriaString,
                                                       RalnerixParameterContainer OleParameters,
                                                       String SortField,
                                                       String SrcTable = "")
        {

            String Sql = "SELECT *  FROM " + TblName + " WHERE " + CriteriaString + " ORDER BY " + SortField;
            return this.GetQuery(Sql, OleParameters, SrcTable);
        }

        public System.Data.DataTable GetByCriteria(String TblName,
                                                       String CriteriaString,
                                                       String SortField,
                                                       String SrcTable = "")
        {

            String Sql = "SELECT *  FROM " + TblName + " WHERE " + CriteriaString + " ORDER BY " + SortField;
            return this.GetQuery(Sql, SrcTable);
        }

        /// <summary>
        /// Builds Select count(Pk) FROM T and adds a WHERE clause only when criteria text is given.
        /// Parameters are attached only in that case too, so a container passed without criteria is
        /// ignored.
        /// </summary>
        public int GetRecordCount(String TblName, String PkFieldName, String Criterastring = "", RalnerixParameterContainer OleParameters = null)
        {

            OleDbCommand sc = makecommand();

            String sql = "Select count(" + PkFieldName + ") FROM " + TblName;

            if (!String.IsNullOrEmpty(Criterastring))
            {
                sql = sql + " WHERE " + Criterastring;

                if ((OleParameters != null) && (OleParameters.Parameters.Count > 0))
                {
                    foreach (OleDbParameter dp in OleParameters.Parameters)
                    {
                        sc.Parameters.Add(dp);
                    }

                }

            }


            sc.CommandText = sql;
            sc.Connection.Open();

            // The count is stored in ResultScalar as well as returned.
            _ResultScalar = sc.ExecuteScalar();

            sc.Connection.Close();

            // The unboxing cast needs the provider to return the count as a boxed int; any other
            // type throws InvalidCastException.
            return (int)_ResultScalar;

        }

        public int GetLastRecordID(String TblName, String PkFieldName)
        {

            // Finds the largest key by sorting in descending order and keeping the top row; with
            // an empty table, Rows[0] throws.
            String Sql = "SELECT Top 1 " + PkFieldName + " FROM " + TblName + " Order by " + PkFieldName + " Desc";

            System.Data.DataTable sqldt = this.GetQuery(Sql, "");

            return Convert.ToInt32(sqldt.Rows[0][0]);

        }

        public string randomtableName()
        {
            
            // Post-increment: with the counter at 1, this returns R1 and leaves the counter at 2.
            return "R" + (this.intRandomTblNumber++).ToString();
        }

    }


}
