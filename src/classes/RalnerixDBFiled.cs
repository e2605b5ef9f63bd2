namespace VISSIMConvertor.classes
{
    /// <summary>
    /// One column of a generated table: its name, its type and the placeholder that the statement
    /// builders bind its value to.
    /// </summary>
    public class RalnerixDBFiled
    {
        public string FiledName;
        public System.Data.OleDb.OleDbType dbFiledType;
        public string ParaName;

        public RalnerixDBFiled(string FiledName, System.Data.OleDb.OleDbType dbFiledType)
        {
            this.FiledName = FiledName;
            this.dbFiledType = dbFiledType;
            // Same placeholder as RalnerixParameterContainer.addparameter gives with no name.
            this.ParaName = "@" + FiledName;
        }
    }
}
