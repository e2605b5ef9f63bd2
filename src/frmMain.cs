/*
 * Converts semicolon-delimited text result files chosen by the user into Access database files in
 * an output folder. Convert starts ReadFile on a background thread. For each input, ReadFile
 * checks that the first line is $VISION and takes the field list from the first later '$' line. It
 * writes that list plus the rest of the file as a CSV in a cvtemp subfolder, next to a schema.ini,
 * then imports the CSV with a SELECT INTO or INSERT INTO query through BaseDataAccess. A new
 * .accdb, copied from main.mnm beside the executable, is started for the first file and whenever
 * the current one has passed 1200 MB. The Stop button sets _shouldStop, which the worker polls,
 * and the worker changes controls only through Invoke.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Data.OleDb;
using VISSIMConvertor.classes;
using System.Diagnostics;
using System.Threading;

namespace VISSIMConvertor
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Every imported file lands in this one table: SELECT INTO creates it in a fresh database,
        /// and later files append to it with INSERT INTO.
        /// </summary>
        private const string strTableName = "VEHICLE";
        private Thread ThreadReceive;
        /// <summary>
        /// Written by the Stop button on the UI thread and read by the worker thread; volatile
        /// makes the worker see the new value on its next check.
        /// </summary>
        private volatile bool _shouldStop;
        /// <summary>
        /// Set only by setNewFiles. The first entry also supplies the base name of every database
        /// file created.
        /// </summary>
        private string[] strInputFiles;
        private string strOutPutFolder;
        private string strOutPutFileNameTemplate;
        /// <summary>
        /// Both flags must be true before Convert does anything. isOutputFoldersOK also keeps a
        /// later input selection from replacing a folder that is already set.
        /// </summary>
        private bool isInputFilesOK = false;
        private bool isOutputFoldersOK = false;
        /// <summary>
        /// Splits on both ';' and ':', so a '$' line yields the table name and its field names in
        /// one array; getHeaderLines uses its own colon-only array.
        /// </summary>
        char[] charSeparators = new char[] { ';', ':' };
        private BaseDataAccess objData;
        /// <summary>
        /// Filled by GenerateTables and read by AddToDB by index, so AddToDB depends on a '$' line
        /// having been processed first.
        /// </summary>
        RalnerixDBFiled[] myFileds;
        private RalnerixParameterContainer objPara;

        public frmMain()
        {
            InitializeComponent();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Processes lines one by one: '*' lines are skipped, a '$' line other than $VISION creates
        /// the table, and every other non-empty line is inserted as a row. The post-increment at
        /// the GenerateNewAccessFile call gives the first database the suffix 000.
        /// </summary>
        public void ReadFileold()
        {
            string strDBFilePath = "";
            int intFileCounter = 0;
            bool blnIdIncremented = false;
            ulong lngActualLines = 0;
            ulong lngFileLinesCnt = 0;
            string line;
            long lngfileResult = 0;
            bool shouldOpenNewDBFile;
            double fileSize;

            foreach (string t in strInputFiles)
            {
                //----------------------------------------------1. Check if a new access file is needed
                shouldOpenNewDBFile = false;
                if (intFileCounter > 0)
                {
                    fileSize = (new FileInfo(strDBFilePath).Length / 1024) ^ 2;
                    shouldOpenNewDBFile = fileSize > 1000;
                }
                else
                    shouldOpenNewDBFile = true;

                if (shouldOpenNewDBFile)
                {
                    strDBFilePath = GenerateNewAccessFile(intFileCounter++);
                    objData = new BaseDataAccess(strDBFilePath);
                    blnIdIncremented = false;
                }

                //----------------------------------------------2. Read the file and process the data
                FileInfo inFileinfo = new FileInfo(t);
                long lngfileLength = inFileinfo.Length;

                using (StreamReader sr = new StreamReader(t))
                {
                    long lngOutputFileLength = new FileInfo(strDBFilePath).Length;
                    lngFileLinesCnt = 0;
                    while ((line = sr.ReadLine()) != null && !_shouldStop)
                    {
                        lngfileResult += line.Length;
                        // Update progress bar
                        UpdateProgressBar(lngfileResult, lngfileLength);
                        if (line.Length == 0)
                            continue;
                        switch (line.Substring(0, 1))
                        {
                            case "*":
                                break;
                            case "$":
                                if (line.Trim().ToUpper() == "$VISION" || blnIdIncremented)
                                    break;
                                GenerateTables(line);
                                break;
                            default:
                                AddToDB(line);
                                break;
                        }
                    }
                    lngActualLines += lngFileLinesCnt;
                    this.Invoke(new MethodInvoker(delegate
                    {
                    }));
                }

                
            }

           
        }

        /// <summary>
        /// Runs on the worker thread started by Convert. Each input is processed in full (validate,
        /// build CSV, import) before the next one starts. Failed files are collected and reported
        /// together at the end instead of stopping the run.
        /// </summary>
        public void ReadFile()
        {
            string strDBFilePath = "";
            int intFileCounter = 0;
            int intDBFileCounter = 0;
            bool blnIdIncremented = false;
            string line;
            bool shouldOpenNewDBFile;
            double fileSize;
            // The temp folder is deleted and recreated at the start of each run, which removes
            // files left by an earlier run. If that fails, the method returns inside the try, so
            // the finally block still restores the buttons.
            string strTempFolder = this.strOutPutFolder + "\\cvtemp";
            string strSchemaFilePath = strTempFolder + "\\schema.ini";
            string csvFile;
            bool hasReadingError;
            string strSelect;
            string strHeaderLines=null;
            string strCSVRemainingLines=null;

            string strMessage = "";
            bool blnHasErr = false;
            try
            {
                //------------------------------Create the temp directory
                try
                {
                    if (Directory.Exists(strTempFolder))
                        Directory.Delete(strTempFolder, true);
                    Directory.CreateDirectory(strTempFolder);
                }
                catch (Exception)
                {
                    MessageBox.Show("The program cannot access the temporary folder in the output folder. Please make sure that the program has read/write access to output folder and no file is open in the temporary folder ", "Convertion Result", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                foreach (string intputFile in strInputFiles)
                {
                    // The stop flag is checked once per file here and again after reading, so a
                    // file that is already being read finishes its read first.
                    if (_shouldStop)
                        break;
                    string strCurFileName = Path.GetFileName(intputFile);
                    //----------------------------------------------1. create the csv file
                    csvFile = Path.GetFileNameWithoutExtension(intputFile).Replace(" ", String.Empty).Replace("]", String.Empty) + ".csv";
                    string intputFilecsv = strTempFolder + "\\" + csvFile;

                    // schema.ini is rewritten for every file with a single section that names this
                    // CSV. This tells the text driver that the current file is ';'-delimited.
                    CreateSchema(strSchemaFilePath, csvFile);

                    this.Invoke(new MethodInvoker(() =>
                    {
                        lblCurrentFile.Text = strCurFileName;
                        // Progress counts whole files: Maximum is the number of files, and the
                        // value is the number of files already handled before this one.
                        prgMain.Value = intFileCounter;
                    }));

                    //----------------------------------------------2. Check if a new access file is needed
                    shouldOpenNewDBFile = false;
                    if (intDBFileCounter > 0)
                    {
                        // Integer division to whole megabytes, e.g. 1,300,000,000 bytes / 1024 /
                        // 1024 = 1239, which is over 1200 and starts a new database. The check
                        // runs before the next import, so a database can pass 1200 MB by up to one
                        // file's data.
                        fileSize = new FileInfo(strDBFilePath).Length / 1024 / 1024;
                        shouldOpenNewDBFile = fileSize > 1200;
                    }
                    else
                    {
                        shouldOpenNewDBFile = true;
                    }
                    
                    //----------------------------------generate new access file if needed
                    if (shouldOpenNewDBFile)
                    {
                        // The pre-increment numbers databases from 001. All databases in a run
                        // share the first input file's base name.
                        strDBFilePath = GenerateNewAccessFile(++intDBFileCounter);
                        objData = new BaseDataAccess(strDBFilePath);
                        blnIdIncremented = false;
                        // A fresh database has no table yet, so SELECT INTO creates it. The else
                        // branch appends to the table that already exists.
                        strSelect = "SELECT *  INTO " + strTableName + " ";
                    }
                    else
                    {
                        strSelect = "INSERT INTO " + strTableName + " Select * ";
                    }


                    // Text-driver source syntax: Database is the folder holding the CSV, and the
                    // bracketed table is the CSV file name.
                    strSelect += String.Format(" FROM [Text;FMT=Delimited(;);Database={0}].[{1}];", strTempFolder, csvFile);

                    hasReadingError = false;
                    strHeaderLines = null;
                    strCSVRemainingLines = null;

                    //read the original file to extract variable header lines and remove comments and error sources
                    using (StreamReader sr = new StreamReader(intputFile))
                    {
                        bool intitedAsFound = false;

                        // The first line must be $VISION, compared after trimming and ignoring
                        // case. For an empty file, line is null and no error is set here, but
                        // strHeaderLines stays null below, so the file is still reported as
                        // failed.
                        line = sr.ReadLine();
                        if (line != null)
                        {
                            if (line.Trim().ToUpper() != "$VISION")
                            {
                                hasReadingError = true;
                            }
                        }

                        if (!hasReadingError)
                        {

                            // Reading stops at the first '$' line other than $VISION. Blank lines,
                            // lines starting with '*' and any other lines before it are skipped.
                            while (!intitedAsFound && (line = sr.ReadLine()) != null && !_shouldStop)
                            {
                                if (line.Length == 0)
                                    continue;
                                switch (line.Substring(0, 1))
                                {
                                    case "*":
                                        break;
                                    case "$":
                                        if (line.Trim().ToUpper() == "$VISION" || blnIdIncremented)
                                            break;
                                        strHeaderLines = getHeaderLines(line);
                                        intitedAsFound = true;
                                        break;
                                    default:
                                        break;
                                }
                            }
                            if (strHeaderLines == null)
                                hasReadingError = true;
                            else
                                strCSVRemainingLines = sr.ReadToEnd();
                        }
                    }

                    //generate new CSV file
                    if (_shouldStop)
                        break;

                    if (!hasReadingError)
                    {

                        // CreateSchema already deleted any old file of this name, and
                        // File.CreateText would overwrite it anyway.
                        using (StreamWriter csv = File.CreateText(intputFilecsv))
                        {
                            //write header lines
                            csv.WriteLine(strHeaderLines);
                            csv.Write(strCSVRemainingLines);
                        }

                       
                        // The import runs against the database currently held in objData, which
                        // changes only when a new database file is started.
                        objData.ExecuteNonQuery(strSelect);
                    }
                    else
                    {
                        blnHasErr = true;
                        // Failed file names build up one per line for the summary message. The
                        // loop moves on to the next file.
                        strMessage += "\n" + strCurFileName;
                        
                    }
                        
                    intFileCounter++;
                }
                this.Invoke(new MethodInvoker(() =>
                {
                    // Errors take priority: if any file failed, the stop and success messages are
                    // not shown even when the user also pressed Stop.
                    if (blnHasErr)
                        MessageBox.Show(this, "There are some errors in the following file(s) and they were not converted:" + strMessage, "Convertion Result", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    else if (_shouldStop)
                        MessageBox.Show(this, "Process stopped by user", "Convertion Result", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    else
                        MessageBox.Show(this, "File(s) converted sucessfully", "Convertion Result", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    
                }));
            }
            catch (Exception ex)
            {
                // A missing Access provider is recognised only from the exception message text.
                // The user can open the download page or not, and the application exits either
                // way.
                if (ex.Message.Contains("Microsoft.ACE"))
                {
                    if (MessageBox.Show("Microsoft Access Runtime Environment is not installed on this computer. You can not use the software until you install it. Do you want to install it right now?", "SimCon", MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes)
                        Process.Start("http://www.microsoft.com/en-us/download/details.aspx?id=4438");
                    else
                        MessageBox.Show("Program will be closed. Please install the Microsoft Access Runtime Environment.", "SimCon", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    Application.Exit();
                    return;
                }
                MessageBox.Show("An unexpected error happened while converting the files." + ex.ToString(), "Convertion Result", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs after success, stop, the early return and the exception path alike. It
                // hides the loader, fills the bar and re-enables Convert and Open Output Folder.
                this.Invoke(new MethodInvoker(() =>
                {
                    lblCurrentFile.Text = "";
                    prgMain.Value = prgMain.Maximum;
                    pboxLoader.Visible = false;
                    btnStopAs.Enabled = false;
                    btnGenerateBTDetection.Enabled = true;
                    btnOpenOutputFolder.Enabled = true;
                }));
            }
        }

        /// <summary>
        /// The line is split on ':' only, with empty parts dropped. "$T:A;B" gives ["$T", "A;B"]
        /// and returns "A;B"; "$T:" gives one part and returns null.
        /// </summary>
        public string getHeaderLines(string strLine )
        {
            char[] charSeparators = new char[] { ':' };
            string[] headerRow = strLine.Trim().Split(charSeparators, StringSplitOptions.RemoveEmptyEntries);
            if (headerRow.Length == 2)
                return headerRow[1];
            else
                return null;
        }

        /// <summary>
        /// Deletes any existing file with the CSV's name in the schema's folder, then writes a
        /// schema.ini whose section header must equal that CSV file name.
        /// </summary>
        static void CreateSchema(string strSchemaFilePath,string strCurFileName)
        {
            // The CSV is expected in the same folder as schema.ini, which is the cvtemp folder in
            // ReadFile.
            string strCsvFilePath = Path.Combine(Path.GetDirectoryName(strSchemaFilePath), strCurFileName);
            if (File.Exists(strCsvFilePath))
                File.Delete(strCsvFilePath);
            // Delimiter 
            using (StreamWriter writer = File.CreateText(strSchemaFilePath))
            {
                writer.WriteLine("[" + strCurFileName + "]");
                writer.WriteLine("Format=Delimited(;)");
            }
        }

        private void UpdateProgressBar(Int64 currentPosition, Int64 length)
        {
            // A percentage clamped to 100, e.g. 600 of 400 gives 150, which becomes 100. A length
            // of zero makes the decimal division throw DivideByZeroException.
            int intNewBarPosition = (int)(((decimal)currentPosition / length) * 100);
            if (intNewBarPosition > 100)
                intNewBarPosition = 100;
            this.Invoke(new MethodInvoker(delegate
            {
            }));
        }

        private void GenerateTables(string line)
        {
            // Drops the leading '$' and splits on ';' and ':'. "$VEHICLE:NO;LINK" gives
            // ["VEHICLE", "NO", "LINK"], which builds CREATE TABLE [VEHICLE] ([NO] TEXT(50),[LINK]
            // TEXT(50)).
            string[] fildNames = line.Trim().Remove(0, 1).Split(charSeparators, StringSplitOptions.RemoveEmptyEntries);
            string strSQL = "CREATE TABLE [" + fildNames[0].Replace("]", "") + "] (";

            // Parameters are built in the same order as the columns, and each one is created with
            // an empty value until AddToDB fills it.
            objPara = new RalnerixParameterContainer();

            myFileds = new RalnerixDBFiled[fildNames.Count() - 1];
            for (int i = 1; i < fildNames.Count(); i++)
            {
                myFileds[i - 1] = new RalnerixDBFiled(fildNames[i], OleDbType.VarWChar);

                objPara.addparameter(myFileds[i - 1].FiledName, OleDbType.VarWChar, "", myFileds[i - 1].ParaName);
                strSQL = strSQL + "[" + fildNames[i].Replace("]", "") + "] TEXT(50),";
            }
            // Removes the trailing comma left by the loop before closing the column list.
            strSQL = strSQL.Remove(strSQL.Length - 1, 1) + ")";



            objData.ExecuteNonQuery(strSQL);

            // The flag lives on the BaseDataAccess instance, so bulk insert is set up once per
            // database file. Its table name comes from strTableName, not from the '$' line.
            if (!objData.hasInitiatedBulckInsert)
            {
                objData.initiateBulkinsert(strTableName, objPara);
                objData.hasInitiatedBulckInsert = true;
            }

           
        }



        private void AddToDB(string line)
        {
            // Values map to myFileds by position after empty entries are dropped. "1;;3" gives two
            // values, which fill the first two fields. More values than fields throws
            // IndexOutOfRangeException.
            string[] dataValues = line.Trim().Split(charSeparators, StringSplitOptions.RemoveEmptyEntries);
            objPara.Parameters.Clear();
            for (int i = 0; i < dataValues.Count(); i++)
            {
                objPara.addparameter(myFileds[i].FiledName, myFileds[i].dbFiledType, dataValues[i], myFileds[i].ParaName);
            }

            objData.InsertBulkRecord(objPara);
        }

        private string GenerateNewAccessFile(int intFileCounter)
        {
            // For example, first input "C:\runs\test.fzp", output "D:\out" and counter 2 give
            // "D:\out\test_002.accdb". The template main.mnm is copied over any existing file with
            // that name.
            string strMainDBFile = Application.StartupPath + "\\main.mnm";
            string strFileNameOnly =  Path.GetFileName(Path.GetFileNameWithoutExtension(this.strInputFiles[0]));
            string strNewDBFilePath=this.strOutPutFolder + "\\" + strFileNameOnly + "_" + intFileCounter.ToString("000") + ".accdb";
            File.Copy(strMainDBFile, strNewDBFilePath, true);
            return strNewDBFilePath;
        }

        private void btnOpenSrc_Click(object sender, EventArgs e)
        {

            OpenFileDialog dlg = new OpenFileDialog();

            dlg.Filter = "fzp files (*.fzp)|*.fzp|All files (*.*)|*.*";
            dlg.FilterIndex = 1;
            dlg.Multiselect = true;
            dlg.RestoreDirectory = true;

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Multiselect is on, so FileNames holds every chosen file, in the order the dialog
                // returns them.
                setNewFiles(dlg.FileNames);
            }
        }

        private void setNewFiles(String[] p)
        {
            // An empty selection changes nothing. Otherwise the box shows the names quoted and
            // comma-joined, e.g. "'a.fzp','b.fzp'", with the last comma trimmed.
            if (p.Length > 0)
            {
                strInputFiles = p;
                string cdir = Path.GetDirectoryName(p[0]);
                strOutPutFileNameTemplate = Path.GetFileNameWithoutExtension(p[0]);
                isInputFilesOK = true;

                txtInput.Text = "";
                for (int i = 0; i < p.Length; i++)
                {
                    txtInput.Text += "'" + Path.GetFileName(p[i]) + "',";
                }
                txtInput.Text = txtInput.Text.Remove(txtInput.Text.Length-1);
                

                if (!isOutputFoldersOK)
                {
                    // The first file's folder becomes the output folder only if none has been
                    // chosen yet.
                    setOutPutFolder(cdir);
                }
            }
        }


        private void btnOutputFolder_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            dlg.ShowNewFolderButton = true;
            // The dialog opens at the current output folder when one is set and still exists.
            if (isOutputFoldersOK)
            {
                if (Directory.Exists(strOutPutFolder ?? ""))
                {
                    dlg.SelectedPath = strOutPutFolder;
                }
            }

            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                setOutPutFolder(dlg.SelectedPath);
            }
        }

        private void setOutPutFolder(string p)
        {
            // A null or empty path leaves the previous folder and flag unchanged.
            if (!string.IsNullOrEmpty(p))
            {
                txtOutPutFolder.Text = p;
                strOutPutFolder = p;
                isOutputFoldersOK = true;
            }
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            // Only sets the flag; the worker stops at its next check. The label text stays until
            // ReadFile's finally block clears it.
            _shouldStop = true;
            btnStopAs.Enabled = false;
            lblCurrentFile.Text = "Stopping the process. Please wait";

        }

        private void btnGenerateBTDetection_Click(object sender, EventArgs e)
        {
            // Only dialog selections set these flags; text typed into the two boxes is never read.
            if (!isInputFilesOK || !isOutputFoldersOK)
                return;
            prgMain.Value = 0;
            prgMain.Maximum = strInputFiles.Count();
            pboxLoader.Visible = true;

            _shouldStop = false;
            ThreadReceive = new Thread(this.ReadFile);
            // A background thread does not keep the process alive when the form closes.
            ThreadReceive.IsBackground = true;
            ThreadReceive.Start();
            btnStopAs.Enabled = true;
            btnGenerateBTDetection.Enabled = false;

        }

        private void button2_Click(object sender, EventArgs e)
        {
            string strsql1 = "SELECT *  INTO VEHICLE FROM [Text;FMT=Delimited(;);HDR=YES;Database=H:\\Test\\temp].[123.csv];";


            BaseDataAccess objData1 = new BaseDataAccess("H:\\Test\\output.accdb");
            objData1.ExecuteNonQuery(strsql1);


        }

        private void LinkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the link's address with the system's default handler.
            ProcessStartInfo sInfo = new ProcessStartInfo("http://www.developer-site.example");
            Process.Start(sInfo);
        }

        private void btnOpenOutputFolder_Click(object sender, EventArgs e)
        {
            if (isOutputFoldersOK)
            {
                // Starting a process on a folder path opens that folder in the Windows shell.
                ProcessStartInfo sInfo = new ProcessStartInfo(strOutPutFolder);
                Process.Start(sInfo);
            }
        }

        

      



    }
}
