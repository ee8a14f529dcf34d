using System.Drawing;
using System.Windows.Forms;

namespace PELDEBEX.Client.Icon
{
    /// <summary>
    /// Icons of the record types, by index. Each is a blank 16x16 placeholder.
    /// </summary>
    public static class ControlIconList
    {
        /// <summary>
        /// Each constant is also an index into ImageList, so the values must stay dense from
        /// CategoryNode to SMS.
        /// </summary>
        public const int CategoryNode = 0;
        public const int Company = 1;
        public const int Contact = 2;
        public const int Project = 3;
        public const int Email = 4;
        public const int Calendar = 5;
        public const int MyFiles = 6;
        public const int Note = 7;
        public const int PhoneCall = 8;
        public const int Task = 9;
        public const int BulkEmail = 10;
        public const int Opportunity = 11;
        public const int Roster = 12;
        public const int Gathering = 13;
        public const int Invoice = 14;
        public const int Waybill = 15;
        public const int Ticket = 16;
        public const int SMS = 17;

        public static readonly ImageList ImageList = CreateImageList();

        private static ImageList CreateImageList()
        {
            ImageList imageList = new ImageList { ImageSize = new Size(16, 16) };
            // One image per constant, indexes 0 to 17, giving 18 images; a constant added past SMS
            // needs the loop bound moved.
            for (int index = CategoryNode; index <= SMS; index++)
                imageList.Images.Add(new Bitmap(16, 16));
            return imageList;
        }
    }
}
