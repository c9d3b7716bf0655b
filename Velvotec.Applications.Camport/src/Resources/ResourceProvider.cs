/*
 * Lazily loads the application's embedded bitmaps, icon and sound from the assembly given to the
 * constructor, and caches them. Each property creates its object through a base-class helper on
 * first read, then returns the same instance on later reads. Every resource name is ResourcePath,
 * a subfolder (Bitmaps, Icons or Sounds) and a file name, joined with dots. ApplicationBitmap is
 * converted from ApplicationIcon, so reading it also loads the icon.
 */
using System.Reflection;

using Velvotec.Applications.Camport;
using Velvotec.Libraries.Resources;
using Velvotec.Libraries.Media;

namespace Velvotec.Applications.Camport.Resources
{

public class ResourceProvider: ResourceProviderBase
{
    #region -Field-
    //:ビットマップ:
    private System.Drawing.Bitmap _applicationBitmap;
    //:アイコン:
    private System.Drawing.Icon _applicationIcon;
    //:音:
    private Sound _debuggingSound;
    private System.Drawing.Bitmap _waitingBitmap;
    #endregion

    #region -Constructor-
    public ResourceProvider(Assembly anAssembly)
	: base(anAssembly)
    {
    }
    #endregion

    #region -Properity-
    public Sound DebuggingSound
    {
        get
        {
	    if (_debuggingSound == null)
	    {
	        // Resource names are built from ResourcePath, so a sound file must be embedded as
	        // "Velvotec.Applications.Camport.Resources.Sounds.Debugging.wav".
	        _debuggingSound = createSound(SoundPath + ".Debugging.wav");
	    }
	    return _debuggingSound;
        }
    }
    #endregion

    #region -Bitmap-
    public System.Drawing.Bitmap WaitingBitmap
    {
        get
        {
	    if (_waitingBitmap == null)
	    {
	        // Resolves to "Velvotec.Applications.Camport.Resources.Bitmaps.Waiting.gif".
	        _waitingBitmap = createBitmap(BitmapPath + ".Waiting.gif");
	    }
	    return _waitingBitmap;
        }
    }
    #endregion

    #region -Icon-
    public System.Drawing.Bitmap ApplicationBitmap
    {
        get
        {
	    if (_applicationBitmap == null)
	    {
	        // There is no separate bitmap resource; the bitmap comes from the icon, so the first
	        // read here also loads and caches ApplicationIcon.
	        _applicationBitmap = ApplicationIcon.ToBitmap();
	    }
	    return _applicationBitmap;
        }
    }

    public System.Drawing.Icon ApplicationIcon
    {
        get
        {
            if (_applicationIcon == null)
	    {
	        // Resolves to "Velvotec.Applications.Camport.Resources.Icons.Application.ico".
	        _applicationIcon = createIcon(IconPath + ".Application.ico");
	    }
            return _applicationIcon;
        }
    }
    #endregion

    #region -Properity-
    /// <summary>
    /// The root for BitmapPath, IconPath and SoundPath, so changing it changes the lookup name of
    /// every resource above.
    /// </summary>
    protected override string ResourcePath
    {
        get
        {
	    return "Velvotec.Applications.Camport.Resources";
        }
    }

    private string BitmapPath
    {
        get
        {
	    return ResourcePath + ".Bitmaps";
        }
    }

    private string IconPath
    {
        get
        {
	    return ResourcePath + ".Icons";
        }
    }

    private string SoundPath
    {
        get
        {
	    return ResourcePath + ".Sounds";
        }
    }
    #endregion

}
}
