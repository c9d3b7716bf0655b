/*
 * Declares a single-method test deciding whether a target item matches.
 */
namespace Velvotec.Assertions.Core {
   public interface IPredicator<TItem> {
      bool IsMatch(TItem aTarget);
   } 
}
