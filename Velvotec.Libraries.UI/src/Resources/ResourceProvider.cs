/*
 * Serves images embedded as manifest resources, building each resource name from a chain of dotted
 * path prefixes and loading it through ResourceUtility. Each public getter loads its image on
 * first read and keeps it in a static field, so later reads return the same instance to every
 * caller. A load that returns null is not cached, so the next read tries again.
 */
using System;
using System.Drawing;

namespace Velvotec.Libraries.UI.Resources
{
    public static class ResourceProvider
    {
        /// <summary>
        /// Per-image caches, each null until its getter's first non-null load.
        /// </summary>
        private static Bitmap _arrow16x16Bitmap;
        private static Bitmap _document16x16Bitmap;
        private static Bitmap _folderOpen16x16Bitmap;
        private static Bitmap _editCode16x16Bitmap;
        private static Image _OK25X25SieImage;
        private static Image _waitAnimation50x50SizeGif;
        private static Bitmap _folderClosed16x16Bitmap;
        private static Bitmap _alert16x16Bitmap;
        private static Bitmap _announce16X16SizeImage;

        /// <summary>
        /// Root of every resource name below; each path property appends one dotted segment to it.
        /// </summary>
        private static String ResourcePath
        {
            get { return @"Velvotec.Libraries.UI.Resources"; }
        }

        private static String ImagePath
        {
            get { return ResourcePath + @".Images"; }
        }

        private static String BitmapPath
        {
            get { return ImagePath + @".Bitmaps"; }
        }

        private static String Bitmap16x16Path
        {
            // Resolves to Velvotec.Libraries.UI.Resources.Images.Bitmaps._16x16.
            get { return BitmapPath + @"._16x16"; }
        }

        /// <summary>
        /// This prefix has no .Bitmaps segment, so it resolves to
        /// Velvotec.Libraries.UI.Resources.Images._16x16, beside rather than inside the Bitmaps
        /// folder.
        /// </summary>
        public static String Image16x16SizePath
        {
            get { return ResourcePath + @".Images._16x16"; }
        }

        private static String Image32x32SizePath
        {
            get { return ResourcePath + @".Images._32x32"; }
        }

        private static String Image25x25SizePath
        {
            get { return ResourcePath + @".Images._25x25"; }
        }

        private static String Image50x50SizePath
        {
            get { return ResourcePath + @".Images._50x50"; }
        }


        public static Image OK25x25SieGif
        {
            get
            {
                // The OK image is loaded through GetBitmap under
                // Velvotec.Libraries.UI.Resources.Images._25x25.OK.gif, whereas the wait animation
                // below is loaded through GetImage.
                if (_OK25X25SieImage == null)
                {
                    _OK25X25SieImage =
                        Libraries.ResourceUtility.GetBitmap(Image25x25SizePath + @".OK.gif");
                }
                return _OK25X25SieImage;
            }
        }


        public static Image WaitAnimation50x50SizeImage
        {
            get
            {
                if (_waitAnimation50x50SizeGif == null)
                {
                    _waitAnimation50x50SizeGif =
                        Libraries.ResourceUtility.GetImage(Image50x50SizePath + @".Wait.gif");
                }
                return _waitAnimation50x50SizeGif;
            }
        }

        public static Bitmap EditCode16x16Bitmap
        {
            get
            {
                if (_editCode16x16Bitmap == null)
                {
                    // Each 16×16 bitmap name is Bitmap16x16Path plus the file name, e.g.
                    // Velvotec.Libraries.UI.Resources.Images.Bitmaps._16x16.EditCodeHS.bmp.
                    _editCode16x16Bitmap =
                        Libraries.ResourceUtility.GetBitmap(Bitmap16x16Path + @".EditCodeHS.bmp");
                }
                return _editCode16x16Bitmap;
            }
        }

        public static Bitmap FolderClosed16x16Bitmap
        {
            get
            {
                if (_folderClosed16x16Bitmap == null)
                {
                    _folderClosed16x16Bitmap =
                        Libraries.ResourceUtility.GetBitmap(Bitmap16x16Path + @".VSFolder_closed.bmp");
                }
                return _folderClosed16x16Bitmap;
            }
        }

        public static Bitmap FolderOpen16x16Bitmap
        {
            get
            {
                if (_folderOpen16x16Bitmap == null)
                {
                    _folderOpen16x16Bitmap =
                        Libraries.ResourceUtility.GetBitmap(Bitmap16x16Path + @".VSFolder_open.bmp");
                }
                return _folderOpen16x16Bitmap;
            }
        }

        public static Bitmap Document16x16Bitmap
        {
            get
            {
                if (_document16x16Bitmap == null)
                {
                    _document16x16Bitmap =
                        Libraries.ResourceUtility.GetBitmap(Bitmap16x16Path + @".document.bmp");
                }
                return _document16x16Bitmap;
            }
        }

        public static Bitmap Arrow16x16Bitmap
        {
            get
            {
                if (_arrow16x16Bitmap == null)
                {
                    _arrow16x16Bitmap =
                        Libraries.ResourceUtility.GetBitmap(Bitmap16x16Path + @".Arrow.bmp");
                }
                return _arrow16x16Bitmap;
            }
        }

        public static Bitmap Alert16x16Bitmap
        {
            get
            {
                if (_alert16x16Bitmap == null)
                {
                    _alert16x16Bitmap =
                        Libraries.ResourceUtility.GetBitmap(Bitmap16x16Path + @".Alert.bmp");
                }
                return _alert16x16Bitmap;
            }
        }

        public static Bitmap Announce16X16SizeImage
        {
            get
            {
                // Unlike the other 16×16 bitmaps, this name is built from Image16x16SizePath, so
                // it is read from Images._16x16.Announce.bmp.
                if (_announce16X16SizeImage == null)
                {
                    _announce16X16SizeImage =
                        Libraries.ResourceUtility.GetBitmap(Image16x16SizePath + @".Announce.bmp");
                }
                return _announce16X16SizeImage;
            }
        }
    }
}
