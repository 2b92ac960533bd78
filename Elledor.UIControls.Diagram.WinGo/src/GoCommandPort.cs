/*
 * Invisible port whose link end segments always measure 17.
 */
using Northwoods.Go;

namespace Elledor.UIControls.Diagram.WinGo
{
    public class GoCommandPort : GoPort
    {
        private float breakDist = 17.0f;

        #region Constructors
        public GoCommandPort() 
            : base()
        {
            Style = GoPortStyle.None;
        }
        #endregion

        #region Properties

        /// <summary>
        /// The getter always returns 17. Values set are passed to the base property but are never
        /// read back here.
        /// </summary>
        public override float EndSegmentLength
        {
            get { return breakDist; }
            set
            {
                base.EndSegmentLength = value;
            }
        }
        #endregion
    }
}
