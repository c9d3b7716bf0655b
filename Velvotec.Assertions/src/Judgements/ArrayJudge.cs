using System;

namespace Velvotec.Assertions.Judgements
{
    /// <summary>
    /// A list judge over an array that also judges the array's number of dimensions. A null array
    /// keeps the null state, so every check fails through IsNull.
    /// </summary>
    public class ArrayJudge : ListJudge
    {
        private readonly Array _targetArray;

        public ArrayJudge( Array aTargetArray, string aTargetName )
            : base( (System.Collections.IEnumerable)aTargetArray, aTargetName )
        {
            this._targetArray = aTargetArray;
        }

        public NumberJudge Rank
        {
            get
            {
                NumberJudge result = IsNull ? new NumberJudge( TargetName ) : new NumberJudge( this._targetArray.Rank, TargetName );
                BindFailedInfoChangedEvent( result, "Rank" );
                return result;
            }
        }
    }
}
