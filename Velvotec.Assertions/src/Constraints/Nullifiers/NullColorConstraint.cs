/*
 * Implements IColorConstraint so that every call is accepted and does nothing: checks return
 * without calling anything, property getters return the shared no-op number, type and string
 * constraints so chains such as A followed by a number check stay silent, and the Failed event
 * drops handlers. A single instance is shared through Instance; the private constructor keeps
 * others from being made.
 */
using System;
using System.Drawing;

namespace Velvotec.Assertions.Constraints.Nullifiers
{
    public class NullColorConstraint : IColorConstraint
    {
        /// <summary>
        /// Shared by every caller; the type holds no state, so one object serves all uses.
        /// </summary>
        internal static readonly IColorConstraint Instance = new NullColorConstraint();

        private NullColorConstraint()
        {
        }

        public INumberConstraint A
        {
            get { return NullNumberConstraint.Instance; }
        }

        public INumberConstraint R
        {
            get { return NullNumberConstraint.Instance; }
        }

        public INumberConstraint B
        {
            get { return NullNumberConstraint.Instance; }
        }

        public INumberConstraint G
        {
            get { return NullNumberConstraint.Instance; }
        }

        public INumberConstraint Argb
        {
            get { return NullNumberConstraint.Instance; }
        }

        public void IsEmpty()
        {
        }

        public void IsTransparent()
        {
        }

        /// <summary>
        /// Both Is and IsNot overloads pass for any color or name, so even contradictory
        /// expectations on the same target never fail.
        /// </summary>
        public void Is(Color anExpectedColor)
        {
        }

        public void Is(string anExpectedColorName)
        {
        }

        public void IsNot(Color aProhibitedColor)
        {
        }

        public void IsNot(string aProhibitedColorName)
        {
        }

        #region -=-=-=-=-=- ObjectConstraint —ї—ЌќћЉм -=-=-=-=-=-

        #region -=-=-=-=-=- Type‘Ѓђ«”ѕ‘w‹ґЉКќ -=-=-=-=-=-

        /// <summary>
        /// Returns the shared no-op type constraint, so a chain through Type also checks nothing.
        /// </summary>
        public ITypeConstraint Type
        {
            get { return NullTypeConstraint.Instance; }
        }

        #endregion

        #region -=-=-=-=-=- ѓnѓbѓVѓ…ѓRЃ[ѓh‘Ѓђ«”ѕ‘w‹ґЉКќ -=-=-=-=-=-

        public INumberConstraint HashCodes
        {
            get { return NullNumberConstraint.Instance; }
        }

        #endregion

        #region -=-=-=-=-=- •¶Ћљ—с‘Ѓђ«”ѕ‘w‹ґЉКќ -=-=-=-=-=-

        public IStringConstraint Strings
        {
            get { return NullStringConstraint.Instance; }
        }

        #endregion

        #region -=-=-=-=-=- Equals‚рЋg—p‚µ‚Ђ‘Ђк«”ѕВЅЉм -=-=-=-=-=-

        public void Is(object anExpectedObject)
        {
        }

        public void IsNot(object aProhibitedObject)
        {
        }

        #endregion

        #region -=-=-=-=-=- —ї—ЌќћObject of nullЉм -=-=-=-=-=-

        /// <summary>
        /// IsNull and IsNotNull both return without effect.
        /// </summary>
        public void IsNull()
        {
        }

        public void IsNotNull()
        {
        }

        #endregion

        #region -=-=-=-=-=- ќћPђж”­”в‚о -=-=-=-=-=-

        public void IsCreated()
        {
        }

        public void InstanceIsCreated()
        {
        }

        public void ReferenceIs(object anExpectedObject)
        {
        }

        public void ReferenceIsNot(object aProhibitedObject)
        {
        }

        /// <summary>
        /// Subscribing adds nothing and unsubscribing removes nothing; a handler attached here is
        /// never called.
        /// </summary>
        public event EventHandler<Judgements.JudgementFailedEventArgs> Failed
        {
            add
            {
            }
            remove
            {
            }
        }

        #endregion

        #endregion
    }
}
