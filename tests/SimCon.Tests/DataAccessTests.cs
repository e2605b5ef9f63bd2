/*
 * Checks BaseDataAccess reads and writes against a fresh copy of the shipped main.mnm for each
 * test. Every copy gets a PERSON table of integer ID and text NAME. Rows are passed as
 * RalnerixParameterContainer values, and Names flattens a result to compare it as one string.
 */
extern alias app;

using System;
using System.IO;
using System.Linq;
using app::VISSIMConvertor.classes;
using Xunit;
using OleDbType = app::System.Data.OleDb.OleDbType;

namespace SimCon.Tests
{
    public class DataAccessTests
    {
        /// <summary>A copy of the template database that the program ships, with table PERSON.</summary>
        static BaseDataAccess NewDatabase()
        {
            // A GUID file name keeps each test's database apart from the others.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".accdb");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "main.mnm"), path);
            BaseDataAccess db = new BaseDataAccess(path);
            // The template holds no tables of its own: the check at the end of RecordReads finds
            // PERSON as the only table.
            db.ExecuteNonQuery("CREATE TABLE [PERSON] ([ID] INTEGER,[NAME] TEXT(50))");
            return db;
        }

        static RalnerixParameterContainer Row(int id, string name)
        {
            RalnerixParameterContainer row = new RalnerixParameterContainer();
            row.addparameter("ID", OleDbType.Integer, id);
            row.addparameter("NAME", OleDbType.VarWChar, name);
            return row;
        }

        static string Names(System.Data.DataTable table)
        {
            // Each row becomes its ID followed by its name, so ID 2 with NAME "Bob" gives "2Bob".
            return string.Join(",", table.Rows.Cast<System.Data.DataRow>().Select(r => r["ID"] + r["NAME"].ToString()));
        }

        [Fact]
        public void RecordWrites()
        {
            BaseDataAccess db = NewDatabase();
            db.InsertRecord("PERSON", Row(1, "Ann"));
            // The row passed here sets up the statement only. The final assertion finds no row
            // with ID 0, so its values are never written.
            db.initiateBulkinsert("PERSON", Row(0, ""));
            db.hasInitiatedBulckInsert = true;
            db.InsertBulkRecord(Row(2, "Bob"));
            db.InsertBulkRecord(Row(3, "Cy"));
            db.closeBulkinsert();
            RalnerixParameterContainer name = new RalnerixParameterContainer();
            name.addparameter("NAME", OleDbType.VarWChar, "Bea");
            // Only NAME of the row with ID 2 changes, from Bob to Bea. Deleting ID 3 then leaves
            // "1Ann,2Bea".
            db.UpdateRecord("PERSON", name, "ID", 2);
            db.DeleteRecord("PERSON", "ID", 3);

            Assert.Equal("1Ann,2Bea", Names(db.GetAll("PERSON", "ID")));
        }

        [Fact]
        public void RecordReads()
        {
            BaseDataAccess db = NewDatabase();
            // Inserted out of order, so the ordered reads below show that sorting took place.
            db.InsertRecord("PERSON", Row(2, "Bob"));
            db.InsertRecord("PERSON", Row(3, "Cy"));
            db.InsertRecord("PERSON", Row(1, "Ann"));
            RalnerixParameterContainer cy = new RalnerixParameterContainer();
            cy.addparameter("NAME", OleDbType.VarWChar, "Cy");
            RalnerixParameterContainer one = new RalnerixParameterContainer();
            one.addparameter("ID", OleDbType.Integer, 1);

            Assert.Equal("1Ann,2Bob,3Cy", Names(db.GetAll("PERSON", "ID")));
            // With true as the fourth argument, the rows come in descending order of ID.
            Assert.Equal("3Cy,2Bob,1Ann", Names(db.GetAll("PERSON", "ID", "", true)));
            Assert.Equal("2Bob", Names(db.GetByID("PERSON", "ID", 2)));
            // The @NAME placeholder in the criteria is bound from the container, here to "Cy".
            Assert.Equal("3Cy", Names(db.GetByCriteria("PERSON", "NAME=@NAME", cy, "ID")));
            Assert.Equal("2Bob,3Cy", Names(db.GetByCriteria("PERSON", "ID>1", "ID")));
            Assert.Equal(3, db.GetRecordCount("PERSON", "ID"));
            // With ID bound to 1, "ID>@ID" matches IDs 2 and 3, giving a count of 2.
            Assert.Equal(2, db.GetRecordCount("PERSON", "ID", "ID>@ID", one));
            // The result is 3 although ID 1 was inserted last, so the highest ID is returned, not
            // the latest row.
            Assert.Equal(3, db.GetLastRecordID("PERSON", "ID"));
            Assert.Equal("PERSON", Assert.Single(db.getTableNames().Rows.Cast<System.Data.DataRow>())["TABLE_NAME"]);
        }
    }
}
