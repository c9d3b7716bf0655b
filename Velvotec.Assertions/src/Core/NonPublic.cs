using System.Collections.Generic;

namespace Velvotec.Assertions.Core {
   /// <summary>
   /// Equality test given as a delegate, so callers can supply their own rule for comparing two
   /// values.
   /// </summary>
   internal delegate bool EqualityComparison<T>(T aX, T aY);

   /// <summary>
   /// Equal to IEnumerable&lt;Item&gt;.ForEach in .NET Framework4.0 version extension library.
   /// <para/>
   /// Executes the enumeration code of the Item array.
   /// <para/>
   /// It will be aborted later if the loop is terminated.
   /// <para/>
   /// *** Never perform a structural change to the set while enumerating. ***
   /// </summary>
   /// <param name="anItem">
   /// Instance of the Item.
   /// </param>
   /// <param name="anIndex">
   /// index form zero.
   /// </param>
   public delegate void Enumerate <TItem> (TItem anItem, ref int anIndex);

   /// <summary>
   /// For Matrix
   /// </summary>

   internal delegate void MatrixEnumerate <TSell>(ref TSell aSell , ref int aX , ref int aY);
}
