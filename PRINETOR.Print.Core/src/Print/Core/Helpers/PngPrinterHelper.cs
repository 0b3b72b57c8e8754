/*
 * Renders PNG bytes through System.Drawing printing. The constructor fixes the printer and the
 * label size. Each Print call builds a one-page document, draws the decoded image over the whole
 * page, and disposes of the stream, image and document afterwards.
 */
using System.Drawing;
using System.Drawing.Printing;
using System.IO;

namespace PRINETOR.Print.Core.Helpers
{
    /// <summary>
    /// Prints a PNG label image on one page of the label's size, the image filling the page.
    /// </summary>
    public class PngPrinterHelper
    {
        private readonly string printerPath;
        private readonly decimal widthInch;
        private readonly decimal heightInch;

        public PngPrinterHelper(string printerPath, decimal widthInch, decimal heightInch)
        {
            this.printerPath = printerPath;
            this.widthInch = widthInch;
            this.heightInch = heightInch;
        }

        public void Print(byte[] png)
        {
            // Image.FromStream needs its stream to stay open while the image is used, so both stay
            // open until printing has finished.
            using (var stream = new MemoryStream(png))
            using (var image = Image.FromStream(stream))
            using (var document = new PrintDocument())
            {
                document.PrinterSettings.PrinterName = printerPath;
                // PaperSize takes hundredths of an inch.
                document.DefaultPageSettings.PaperSize = new PaperSize("Label", (int)(widthInch * 100), (int)(heightInch * 100));
                // The size cast above truncates, so a 4 by 6.125 inch label gets 400 by 612
                // hundredths. Zero margins leave the whole sheet to the image.
                document.DefaultPageSettings.Margins = new Margins(0, 0, 0, 0);
                document.PrintController = new StandardPrintController();
                // The image is stretched to PageBounds, so a PNG of another aspect ratio is
                // distorted rather than cropped. HasMorePages is never set, so only one page
                // prints.
                document.PrintPage += (sender, e) => e.Graphics.DrawImage(image, e.PageBounds);
                document.Print();
            }
        }
    }
}
