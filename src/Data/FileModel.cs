/*
 * Carries one uploaded PDF's stored record and its display options between the data provider and
 * the pages. The constructor presets a 600 by 600 size and a CCCCCC background, which new uploads
 * keep unless changed. CopySafeData turns the options into the bracketed tag text that the file
 * page places in a data attribute after saving.
 */
using System;

namespace Sysato.Modules.CopySafePDF.Data
{
    public class FileModel
    {
        public FileModel()
        {
            backgroundColor = "CCCCCC";
            CustomHeight = 600;
            CustomWidth = 600;
        }

        public int Id { get; set; }
        private string fileName;
        /// <summary>
        /// Holds the size in kilobytes as text, as computed by the upload handler.
        /// </summary>
        private string size;
        private DateTime createDate;
        private int customWidth;
        private int customHeight;
        private string backgroundColor;
        private int printsAllowed;
        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        public string Size
        {
            get { return size; }
            set { size = value; }
        }

        public DateTime CreateDate
        {
            get { return createDate; }
            set { createDate = value; }
        }

        public int CustomWidth
        {
            get { return customWidth; }
            set { customWidth = value; }
        }

        public int CustomHeight
        {
            get { return customHeight; }
            set { customHeight = value; }
        }

        public string BackgroundColor
        {
            get { return backgroundColor; }
            set { backgroundColor = value; }
        }

        public int PrintsAllowed
        {
            get { return printsAllowed; }
            set { printsAllowed = value; }
        }
        public bool PrintAnywhere { get; set; }

        public bool AllowCapture { get; set; }

        public bool AllowRemote { get; set; }

        public string CopySafeData
        {
            get
            {
                // Example: name a.pdf, width 600, height 0, PrintsAllowed 2, only PrintAnywhere
                // set and background CCCCCC give width='600' height='' prints_allowed='2'
                // print_anywhere='1' allow_capture='0' allow_remote='0' background='CCCCCC'. Zero
                // sizes become empty and flags become 1 or 0.
                var format =
                    "[copysafepdf name='{0}' width='{1}' height='{2}' prints_allowed='{3}' print_anywhere='{4}' allow_capture='{5}' allow_remote='{6}' background='{7}']";
                return string.Format(format, FileName, CustomWidth == 0 ? "" : CustomWidth.ToString(),
                    CustomHeight == 0 ? "" : CustomHeight.ToString(),
                    PrintsAllowed,
                    PrintAnywhere ? 1 : 0,
                    AllowCapture ? 1 : 0,
                    AllowRemote ? 1 : 0,
                    BackgroundColor);
            }
        }
    }
}
