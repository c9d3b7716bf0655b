/*
 * Holds TreeElement<T> items as a list and adds a string indexer that finds or replaces an element
 * by its exact Name. The getter only reads, and the setter only replaces an existing element;
 * neither adds one.
 */
namespace Velvotec.Libraries.Tree
{
    using System;
    using Velvotec.Libraries.Collections;

    public class TreeElementCollection<T> : List<TreeElement<T>>
    {
        /// <summary>
        /// The internal constructor means only code in this assembly can create a collection.
        /// </summary>
        internal TreeElementCollection()
        {
        }

        public TreeElement<T> this[string anElementName]
        {
            get
            {
                // A null from Find is turned into an ArgumentException, so the getter never
                // returns null for a missing name.
                TreeElement<T> child = this.Find(obj => obj.Name == anElementName);
                if (child == null)
                {
                    throw new ArgumentException("指定した名前を示す要素は存在しません。", "anElementName");
                }
                return child;
            }

            set
            {
                // The setter rejects null and whitespace-only names before searching; the getter
                // makes no such check.
                if (anElementName == null)
                {
                    throw new ArgumentNullException("anElementName");
                }
                if (anElementName.Trim().Length == 0)
                {
                    throw new ArgumentException("空です。", "anElementName");
                }
                // Replaces the first element whose Name equals anElementName by ordinal ==
                // comparison, and an unknown name throws.
                for (int i = 0; i < this.Count; i++)
                {
                    TreeElement<T> element = base[i];
                    if (anElementName == element.Name)
                    {
                        base[i] = value;
                        return;
                    }
                }
                throw new ArgumentException("指定した名前を示す要素は存在しません。", "anElementName");
            }
        }
    }

}
