/*
 * Loads embedded images from the manifest resources of the assembly that calls in, and rethrows
 * any load failure as an InvalidOperationException that carries the resource name and this
 * assembly's name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;

namespace Velvotec.Libraries {
  internal static class ResourceUtility {
    private static Assembly _assembly;
    /// <summary>
    /// Lazily caches the executing assembly, which is used here only to name it in error messages.
    /// </summary>
    private static Assembly Assembly {
      get {
        if (_assembly == null) {
          _assembly = Assembly.GetExecutingAssembly();
        }
        return _assembly;
      }
    }

    internal static Bitmap GetBitmap(string aResourceFullName) {
      try {
        // The stream comes from the caller's assembly, so the name must be a full manifest name
        // from that assembly.
        var bmp = new Bitmap(System.Reflection.Assembly.GetCallingAssembly().GetManifestResourceStream(aResourceFullName));
        // Every pure magenta pixel (255, 0, 255) becomes transparent.
        bmp.MakeTransparent(Color.Magenta);
        return bmp;
      } catch (Exception e) {
        throw new InvalidOperationException("アセンブリの Bitmap リソースを取得する際、例外が発生しました。" +
          Environment.NewLine + "aResourceName : " + aResourceFullName +
          Environment.NewLine + "aSourceAssembly.Name : " + ResourceUtility.Assembly.GetName().Name,
        e);
      }
    }

    internal static Image GetImage(string aResourceFullName) {
      try {
        return Image.FromStream(System.Reflection.Assembly.GetCallingAssembly().GetManifestResourceStream(aResourceFullName));
      } catch (Exception e) {
        throw new InvalidOperationException("アセンブリの Image リソースを取得する際、例外が発生しました。" +
          Environment.NewLine + "aResourceName : " + aResourceFullName +
          Environment.NewLine + "aSourceAssembly.Name : " + ResourceUtility.Assembly.GetName().Name,
        e);
      }
    }

    internal static List<string> GetResourceFullNames(Assembly anAssembly) {
      // Lists an assembly's full resource names, the form that GetBitmap and GetImage expect.
      return new List<string>(anAssembly.GetManifestResourceNames());
    }
  }
}
