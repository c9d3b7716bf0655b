/*
 * Collection checks built on the object checks. They cover the count as a number check, membership
 * and emptiness, subset and equivalence against another sequence, uniqueness of items, and a check
 * over the items' instances. Several comparisons accept either a non-generic IEnumerable or an
 * IEnumerable<object>.
 */
using System.Collections;
using System.Collections.Generic;

namespace Velvotec.Assertions.Constraints
{
    public interface IListConstraint : IObjectConstraint
    {
      
        INumberConstraint Count { get; }

        void Contains(object anExpectedObject);

        void ContainsAll(IEnumerable anExpectedObjects);

        void HasItem();

        void HasNotItem();

        void IsNotEmpty();

        void IsEmpty();

        void IsSubsetOf(IEnumerable aSourceList);

        void IsSubsetOf(IEnumerable<object> aSourceList);

        void IsNotSubsetOf(IEnumerable aSourceList);

        void IsNotSubsetOf(IEnumerable<object> aSourceList);

        void ItemsUnique();

        void IsEquivalentTo(IEnumerable anExpectedList);

        void IsEquivalentTo(IEnumerable<object> anExpectedList);

        void IsNotEquivalentTo(IEnumerable aProhibitedList);

        void IsNotEquivalentTo(IEnumerable<object> aProhibitedList);

        void NotContains(object aProhibitedObject);

        void NotContainsAll(IEnumerable aProhibitedObjects);

        void NotContainsAll(IEnumerable<object> aProhibitedObjects);

        void ItemsInstanceCreated();
    }
}
