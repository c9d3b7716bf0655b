using System.Drawing;
using System.IO;
using System.Reflection;
using Velvotec.Libraries.Media;

namespace Velvotec.Libraries.Resources
{
	/// <summary>
	/// Base of a program's resource provider: creates bitmaps, icons and sounds from the files
	/// embedded in the given assembly, named by their full manifest name (ResourcePath + ".Folder.File").
	/// </summary>
	public abstract class ResourceProviderBase
	{
		private readonly Assembly _assembly;

		protected ResourceProviderBase(Assembly anAssembly)
		{
			_assembly = anAssembly;
		}

		/// <summary>
		/// The manifest name prefix of the embedded files, e.g. "Company.Program.Resources".
		/// </summary>
		protected abstract string ResourcePath { get; }

		/// <summary>
		/// The stream stays open: GDI+ reads a bitmap's stream for as long as the bitmap lives.
		/// </summary>
		protected Bitmap createBitmap(string aResourceName)
		{
			return new Bitmap(getStream(aResourceName));
		}

		protected Icon createIcon(string aResourceName)
		{
			using (Stream aStream = getStream(aResourceName))
			{
				return new Icon(aStream);
			}
		}

		protected Sound createSound(string aResourceName)
		{
			return new Sound(getStream(aResourceName));
		}

		private Stream getStream(string aResourceName)
		{
			Stream aStream = _assembly.GetManifestResourceStream(aResourceName);
			if (aStream == null) throw new FileNotFoundException("埋め込みリソースがありません。", aResourceName);
			return aStream;
		}
	}
}
