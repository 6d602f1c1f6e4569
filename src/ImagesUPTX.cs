/*
 * Exposes the bitmaps used by menus and toolbars as static properties, and every property returns
 * a newly allocated blank 16x16 bitmap on each read.
 */
using System.Drawing;

namespace UPTX
{
    /// <summary>Bilder der Menüs und Werkzeugleisten: leere 16x16-Platzhalter, da die Originalbilder fehlen.</summary>
    internal static class ImagesUPTX
    {
        /// <summary>
        /// Each call creates a new Bitmap, so two reads of the same property give two distinct
        /// objects, and a caller that keeps one owns it.
        /// </summary>
        private static Bitmap Blank() => new Bitmap(16, 16);

        internal static Bitmap CUT => Blank();
        internal static Bitmap COPY => Blank();
        internal static Bitmap PASTE => Blank();
        internal static Bitmap DELETE => Blank();
        internal static Bitmap VARNEW => Blank();
        internal static Bitmap MOVEUP => Blank();
        internal static Bitmap MOVEDOWN => Blank();
        internal static Bitmap VARIMP => Blank();
        internal static Bitmap VAREXP => Blank();
        internal static Bitmap VARREF => Blank();
        internal static Bitmap DELETEREF => Blank();
        internal static Bitmap REREF => Blank();
        internal static Bitmap NEW => Blank();
        internal static Bitmap OPEN => Blank();
        internal static Bitmap SAVE => Blank();
        internal static Bitmap SAVEAS => Blank();
        internal static Bitmap CLOSE_BLACK => Blank();
        internal static Bitmap JOBEDIT => Blank();
        internal static Bitmap ADMPRECONF => Blank();
        internal static Bitmap ELLIPSIS => Blank();
    }
}
