/*
 * Event arguments that carry one IFileSystemElement, set at construction and exposed read-only
 * through Element.
 */
using System;

namespace Velvotec.Libraries.IO
{
	public class FileSystemElementMatchEventArgs : EventArgs
	{
		private readonly IFileSystemElement _element;

		public FileSystemElementMatchEventArgs(IFileSystemElement anElement)
		{
			_element = anElement;
		}

		public IFileSystemElement Element
		{
			get { return _element; }
		}
	}
}
