/*
 * Collects OLE DB parameters in call order for the data-access methods, which read each
 * parameter's SourceColumn as the column name and its ParameterName as the placeholder.
 */
namespace VISSIMConvertor.classes
{
    public class RalnerixParameterContainer
    {
        public System.Collections.ArrayList Parameters = new System.Collections.ArrayList();

        public void addparameter(string DBcolumnName,
                                         System.Data.OleDb.OleDbType DbColumnType,
                                         object DbColumnValue,
                                         string ParameterName = "")
        {


            System.Data.OleDb.OleDbParameter para = new System.Data.OleDb.OleDbParameter();
            // Without a given name, the placeholder is @ plus the column name, so Age gives @Age.
            if (string.IsNullOrEmpty(ParameterName))
            {
                ParameterName = "@" + DBcolumnName;
            }
            para.ParameterName = ParameterName;
            para.SourceColumn = DBcolumnName;
            para.OleDbType = DbColumnType;
            para.Value = DbColumnValue;
            Parameters.Add(para);
        }
    }
}
