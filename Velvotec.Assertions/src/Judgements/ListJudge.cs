/*
 * Judges a sequence of objects for emptiness, unique items, null items, membership, subsets and
 * equivalence. A failing check raises a message through OnFailedInfoChanged and returns false. The
 * IEnumerable constructor copies the items into a ListModel<object>, the object constructor builds
 * one from ReflectUtility's conversion, and the checks read that list through TargetList. Most
 * methods that take a non-generic IEnumerable convert it with ListModel<object>.CreateList and
 * call their IEnumerable<object> counterpart. The private TargetIsSubsetOf and
 * TargetIsEquivalentTo compute results without reporting anything, so each public caller raises
 * its own message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Velvotec.Assertions.Core;

namespace Velvotec.Assertions.Judgements
{
    public class ListJudge : ObjectJudge
    {
        // FIELDS
        private readonly ListModel<object> _targetList;

        // CONSTRUCT METHODS
        public ListJudge( IEnumerable aTargetList )
            : this( aTargetList, string.Empty )
        {
        }

        public ListJudge( IEnumerable aTargetList, string aTargetName )
            : base( aTargetList, aTargetName )
        {
            if( aTargetList != null )
            {
                _targetList = new ListModel<object>();
                // Items are copied one by one, so adding to or removing from the caller's
                // collection after construction does not change what the checks see.
                foreach( object obj in aTargetList )
                {
                    _targetList.Add( obj );
                }
            }
            else
            {
                _targetList = null;
            }
        }

        public ListJudge( object aListObject, string aTargetName )
            : base( aListObject, aTargetName )
        {
            if( aListObject != null )
            {
                // A non-null object is turned into a list by ReflectUtility.ConvertToGenericsList
                // rather than enumerated here. JudgeProvider.ThatList builds its judges through
                // this constructor.
                _targetList = new ListModel<object>( ReflectUtility.ConvertToGenericsList( aListObject ) );
            }
            else
            {
                _targetList = null;
            }
        }
        /// <summary>
        /// The cast selects the IEnumerable constructor, which stores a null TargetList for this
        /// name-only judge.
        /// </summary>
        internal ListJudge( string aTargetName )
            : this( (IEnumerable)null, aTargetName )
        {}

        // PROPERTIES
        public NumberJudge Count
        {
            get
            {
                NumberJudge result = null;
                if( IsNull )
                {
                    // For a null target, Count still returns a NumberJudge built from the name
                    // alone, so a caller can keep chaining on it.
                    result = new NumberJudge( TargetName );
                }
                else
                {
                    result = new NumberJudge( TargetList.Count, TargetName );
                }

                BindFailedInfoChangedEvent( result, "Count" );
                return result;
            }
        }

        public bool HasItem
        {
            get
            {
                if( IsNull || !TargetList.HasItem )
                {
                    OnFailedInfoChanged( "has item" );
                    return false;
                }
                return true;
            }
        }

        public bool HasNotItem
        {
            get
            {
                // Checks the list directly, so a non-empty list reports only "has not item".
                if( IsNull || TargetList.HasItem )
                {
                    OnFailedInfoChanged( "has not item" );
                    return false;
                }
                return true;
            }
        }

        public bool IsEmpty
        {
            get
            {
                // Chains through HasNotItem. A single failed IsEmpty can therefore
                // raise up to two messages, one after another.
                if( IsNull || !HasNotItem )
                {
                    OnFailedInfoChanged( "empty" );
                    return false;
                }
                return true;
            }
        }

        public bool IsNotEmpty
        {
            get
            {
                if( IsNull || !HasItem )
                {
                    OnFailedInfoChanged( "not empty" );
                    return false;
                }
                return true;
            }
        }

        public bool ItemsUnique
        {
            get
            {
                if( IsNull )
                {
                    OnFailedInfoChanged( "items unique" );
                    return false;
                }
                
                // Each item is compared against those already seen with ArrayList.Contains, which
                // uses Equals. For [1, 2, 1] the third item fails the check, and an empty list
                // passes. The work grows with the square of the item count.
                ArrayList items = new ArrayList();
                foreach( object item in TargetList )
                {
                    if( items.Contains( item ) )
                    {
                        OnFailedInfoChanged( "items unique" );
                        return false;
                    }
                    items.Add( item );
                }
                return true;
            }
        }

        public bool ItemsInstanceCreated
        {
            get
            {
                if(IsNull)
                {
                    OnFailedInfoChanged("items instance created");
                    return false;
                }

                // An empty list passes. The first null item fails the check, and the loop stops
                // there.
                foreach(object item in TargetList)
                {
                    if(item == null)
                    {
                        OnFailedInfoChanged("items instance created");
                        return false;
                    }
                }
                    
                return true;
            }
        }

        internal ListModel<object> TargetList
        {
            get
            {
                return this._targetList;
            }
        }

        // PUBLIC METHODS
        public bool IsSubsetOf( IEnumerable aSourceList )
        {
            // The non-generic argument is checked and converted, then the generic overload does
            // the subset test and any reporting.
            Expects.ForArgument.That( aSourceList, "aSourceList" ).IsNotNull();
            ListModel<object> source = ListModel<object>.CreateList( aSourceList );
            return IsSubsetOf( source );
        }
        public bool IsSubsetOf( IEnumerable<object> aSourceList )
        {
            Expects.ForArgument.That( aSourceList, "aSourceList" ).IsNotNull();

            // A non-null empty target passes, because the subset loop has no item to reject. For
            // example, [1, 2] is a subset of [1, 2, 3], while [4] is not.
            if( IsNull || !TargetIsSubsetOf( aSourceList ) )
            {
                OnFailedInfoChanged( CreateExpectedMessage( "subset of", aSourceList ) );
                return false;
            }
            return true;
        }

        public bool IsEquivalentTo( IEnumerable anExpectedList )
        {
            Expects.ForArgument.That( anExpectedList, "anExpectedList" ).InstanceIsCreated();

            if( IsNull )
            {
                OnFailedInfoChanged( CreateExpectedMessage( "equivalent to", anExpectedList ) );
                return false;
            }

            // Count is compared first, then every target item must occur in the expected list. For
            // example, [1, 2] against [2, 1] passes, and [1, 2] against [1, 2, 3] fails on count.
            ListModel<object> expected = ListModel<object>.CreateList( anExpectedList );
            if( TargetList.Count != expected.Count )
            {
                OnFailedInfoChanged( CreateExpectedMessage( "equivalent to", anExpectedList ) );
                return false;
            }

            foreach( object obj in TargetList )
            {
                if( !expected.Contains( obj ) )
                {
                    OnFailedInfoChanged( CreateExpectedMessage( "equivalent to", anExpectedList ) );
                    return false;
                }
            }
            return true;
        }

        public bool IsEquivalentTo( IEnumerable<object> anExpectedList )
        {
            Expects.ForArgument.That( anExpectedList, "anExpectedList" ).IsNotNull();

            // The expected sequence is copied into a ListModel before comparing. That copy, not
            // the caller's sequence, is what the failure message shows.
            ListModel<object> expected = new ListModel<object>( anExpectedList );
            if( IsNull || !TargetIsEquivalentTo( expected ) )
            {
                OnFailedInfoChanged( CreateExpectedMessage( "equivalent to", expected ) );
                return false;
            }
            return true;
        }

        public bool IsNotSubsetOf( IEnumerable aSourceList )
        {
            Expects.ForArgument.That( aSourceList, "aSourceList" ).IsNotNull();

            ListModel<object> source = ListModel<object>.CreateList( aSourceList );
            return IsNotSubsetOf( source );
        }

        public bool IsNotSubsetOf( IEnumerable<object> aSourceList )
        {
            Expects.ForArgument.That( aSourceList, "aSourceList" ).IsNotNull();

            // The subset test reports nothing itself. Only the "not subset of" message is
            // added here.
            if( IsNull || TargetIsSubsetOf( aSourceList ) )
            {
                OnFailedInfoChanged( CreateExpectedMessage( "not subset of", aSourceList ) );
                return false;
            }
            return true;
        }
        
        public bool IsNotEquivalentTo( IEnumerable aList )
        {
            return IsNotEquivalentTo( ListModel<object>.CreateList( aList ) );
        }

        public bool IsNotEquivalentTo( IEnumerable<object> aList )
        {
            // The equivalence test reports nothing itself. Only the "not equivalent to" message
            // is added here.
            if( IsNull || TargetIsEquivalentTo( aList ) )
            {
                OnFailedInfoChanged( CreateExpectedMessage( "not equivalent to", aList ) );
                return false;
            }
            return true;
        }

        /// <summary>
        /// Membership is tested through ListModel.Contains on the stored copy, so an item added to
        /// the source after construction is not found.
        /// </summary>
        public bool Contains( object anExpectedObject )
        {
            if( IsNull || !TargetList.Contains( anExpectedObject ) )
            {
                OnFailedInfoChanged( CreateExpectedMessage( "contains", anExpectedObject ) );
                return false;
            }
            return true;
        }

        public bool ContainsAll( IEnumerable anExpectedList)
        {
            Expects.That( anExpectedList, "anExpectedList" ).IsNotNull();

            return ContainsAll( ListModel<object>.CreateList( anExpectedList ) );
        }

        public bool ContainsAll( IEnumerable<object> anExpectedList )
        {
            Expects.ForArgument.That( anExpectedList, "anExpectedList" ).IsNotNull();

            if( IsNull )
            {
                OnFailedInfoChanged( CreateExpectedMessage( "contains all ", anExpectedList ) );
                return false;
            }

            // An empty expected list passes. Otherwise the first expected item missing from
            // TargetList fails the check. For target [1, 2] and expected [2, 3], the item 3 fails.
            foreach( object obj in anExpectedList )
            {
                if( !TargetList.Contains( obj ) )
                {
                    OnFailedInfoChanged( CreateExpectedMessage( "contains all", anExpectedList ) );
                    return false;
                }
            }

            return true;
        }

        public virtual bool NotContains( object aProhibitedObject )
        {
            if( IsNull || TargetList.Contains( aProhibitedObject ) )
            {
                OnFailedInfoChanged( CreateExpectedMessage( "not contains", aProhibitedObject ) );
                return false;
            }
            return true;
        }

        public virtual bool NotContainsAll( IEnumerable aProhibitedList )
        {
            Expects.ForArgument.That( aProhibitedList, "aProhibitedList" ).InstanceIsCreated();

            return NotContainsAll( ListModel<object>.CreateList( aProhibitedList ) );
        }

        public bool NotContainsAll( IEnumerable<object> aProhibitedList )
        {
            Expects.ForArgument.That( aProhibitedList, "aProhibitedList" ).IsNotNull();

            if( IsNull )
            {
                OnFailedInfoChanged( CreateExpectedMessage( "not contains all ", aProhibitedList ) );
                return false;
            }

            // Fails as soon as any prohibited item is present, so the check passes only when the
            // target shares no item with the list. For target [1, 2] against [3, 2], it fails on
            // 2, and an empty prohibited list passes.
            foreach( object obj in aProhibitedList )
            {
                if( TargetList.Contains( obj ) )
                {
                    OnFailedInfoChanged( CreateExpectedMessage( "not contains all", aProhibitedList ) );
                    return false;
                }
            }

            return true;
        }

        // PRIVATE METHODS
        private bool TargetIsSubsetOf( IEnumerable<object> aSourceList )
        {
            // Copies the source into a ListModel, then scans the target items against it. Nothing
            // is reported here, so each caller decides which message a result means.
            ListModel<object> source = new ListModel<object>( aSourceList );
            foreach( object obj in TargetList )
            {
                if( !source.Contains( obj ) )
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Uses the same count-then-membership rule as IsEquivalentTo(IEnumerable) but raises no
        /// failure info. Both IsEquivalentTo(IEnumerable&lt;object&gt;) and IsNotEquivalentTo rely
        /// on it.
        /// </summary>
        private bool TargetIsEquivalentTo( IEnumerable<object> aList )
        {
            Expects.ForArgument.That( aList, "anExpectedList" ).IsNotNull();

            ListModel<object> expected = new ListModel<object>( aList );
            if( TargetList.Count != expected.Count )
            {
                return false;
            }

            foreach( object obj in TargetList )
            {
                if( !expected.Contains( obj ) )
                {
                    return false;
                }
            }
            return true;
        }
    }
}
