/*
 * Checks an enumerable target: membership of one or many items, emptiness, subset and equivalence
 * against another sequence, uniqueness, and whether the items are created instances. Every check
 * is one call to the ListJudge. A false answer raises Failed through OnFailed with the judge's
 * failure info. Count exposes the item count as a number constraint whose failures are forwarded
 * here, and CharCollectionConstraint builds on this class and shares its judge.
 */
using System.Collections;
using System.Collections.Generic;

using Velvotec.Assertions.Judgements;

namespace Velvotec.Assertions.Constraints {
  /// <summary>
  /// Checks of a list; each check fails through the inherited failure path when the judge returns
  /// false.
  /// </summary>
  public class ListConstraint : ObjectConstraint, IListConstraint {
    
    #region field, constructor

    /// <summary>
    /// Also passed to the base as its ObjectJudge, so the inherited checks and the list checks read
    /// one target.
    /// </summary>
    private readonly ListJudge _listJudge;

    public ListConstraint(IEnumerable aTargetList, string aTargetName):this(new ListJudge(aTargetList, aTargetName)){
    }

    /// <summary>
    /// Internal, so derived constraints such as CharCollectionConstraint can pass in a more
    /// specific ListJudge.
    /// </summary>
    internal ListConstraint(ListJudge aJudge)
      : base(aJudge) {
      _listJudge = aJudge;
    }
    #endregion

    #region property

    /// <summary>
    /// Built anew on each read and bound with BindFailedEvent, so a failed count check raises this
    /// list's Failed.
    /// </summary>
    public INumberConstraint Count {
      get {
        var constraint = new NumberConstraint(ListJudge.Count);
        BindFailedEvent(constraint);
        return constraint;
      }
    }

    protected ListJudge ListJudge {
      get { return _listJudge; }
    }
    #endregion

    #region method

    public virtual void Contains(object anExpectedObject) {
      if(!ListJudge.Contains(anExpectedObject)){ OnFailed(); }
    }

    public virtual void ContainsAll(IEnumerable anExpectedObjects) {
      if(!ListJudge.ContainsAll(anExpectedObjects)){ OnFailed(); }
    }

    public virtual void HasItem() {
      if(!ListJudge.HasItem){ OnFailed(); }
    }

    public virtual void HasNotItem() {
      if(!ListJudge.HasNotItem){ OnFailed(); }
    }

    public virtual void IsNotEmpty() {
      if(!ListJudge.IsNotEmpty){ OnFailed(); }
    }

    public virtual void IsEmpty() {
      if(!ListJudge.IsEmpty){ OnFailed(); }
    }

    public virtual void IsSubsetOf(IEnumerable aSourceList) {
      if(!ListJudge.IsSubsetOf(aSourceList)){ OnFailed(); }
    }

    /// <summary>
    /// Each IEnumerable overload has an IEnumerable&lt;object&gt; twin that calls the matching
    /// judge overload. The generic form is more specific, so a List&lt;object&gt; argument selects
    /// it without a cast.
    /// </summary>
    public virtual void IsSubsetOf(IEnumerable<object> aSourceList) {
      if(!ListJudge.IsSubsetOf(aSourceList)){ OnFailed(); }
    }

    public virtual void IsNotSubsetOf(IEnumerable aSourceList) {
      if(!ListJudge.IsNotSubsetOf(aSourceList)){ OnFailed(); }
    }

    public virtual void IsNotSubsetOf(IEnumerable<object> aSourceList) {
      if(!ListJudge.IsNotSubsetOf(aSourceList)){ OnFailed(); }
    }

    public virtual void ItemsUnique() {
      if(!ListJudge.ItemsUnique){ OnFailed(); }
    }

    public virtual void IsEquivalentTo(IEnumerable anExpectedList) {
      if(!ListJudge.IsEquivalentTo(anExpectedList)){ OnFailed(); }
    }

    public virtual void IsEquivalentTo(IEnumerable<object> anExpectedList) {
      if(!ListJudge.IsEquivalentTo(anExpectedList)){ OnFailed(); }
    }

    public virtual void IsNotEquivalentTo(IEnumerable aProhibitedList) {
      if(!ListJudge.IsNotEquivalentTo(aProhibitedList)){ OnFailed(); }
    }

    public virtual void IsNotEquivalentTo(IEnumerable<object> aProhibitedList) {
      if(!ListJudge.IsNotEquivalentTo(aProhibitedList)){ OnFailed(); }
    }

    public virtual void NotContains(object aProhibitedObject) {
      if(!ListJudge.NotContains(aProhibitedObject)){ OnFailed(); }
    }

    public virtual void NotContainsAll(IEnumerable aProhibitedObjects) {
      if(!ListJudge.NotContainsAll(aProhibitedObjects)){ OnFailed(); }
    }

    public virtual void NotContainsAll(IEnumerable<object> aProhibitedObjects) {
      if(!ListJudge.NotContainsAll(aProhibitedObjects)){ OnFailed(); }
    }

    public virtual void ItemsInstanceCreated() {
      if(!ListJudge.ItemsInstanceCreated){ OnFailed(); }
    }
    #endregion
  }
}
