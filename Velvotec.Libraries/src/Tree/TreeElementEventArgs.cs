/*
 * Carries a single tree element as event data; the element is fixed at construction and exposed
 * read-only through Element.
 */
using System;

namespace Velvotec.Libraries.Tree
{
	/// <summary>
	/// �c���[�̗v�f�̃C�x���g��`���邽�߂Ɏg�p�����C�x���g�̃f�[�^���������ݒ肳�ꂽ�N���X�ł��B
	/// </summary>
	public class TreeElementEventArgs<TValue> : EventArgs
    {
        /// <summary>
        /// �c���[�̗v�f�B
        /// </summary>
        private readonly TreeElement<TValue> _element;

        /// <summary>
        /// ���̃N���X�̔C�ӂ̐���������ď��������܂��B
        /// </summary>
        /// <param name="anElement">�v�f�B</param>
        /// <exception cref="System.ArgumentNullException">anElement �� null �ł��B</exception>
		public TreeElementEventArgs(TreeElement<TValue> anElement)
        {
            // Throws ArgumentNullException when IsNull reports the element as null, so Element is
            // only set after that check passes.
            if (anElement.IsNull())
                throw new ArgumentNullException( "anElement");
            this._element = anElement;
        }

        /// <summary>
        /// �c���[�̗v�f�B
        /// </summary>
        public TreeElement<TValue> Element
        {
            get
            {
                return this._element;
            }
        }
    }
}
