/*
 * Declares a COM interface with a read-only Mass and four methods that write centre-of-gravity,
 * inertia-matrix, principal-axis and principal-moment values into arrays the caller supplies.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace SPATypeLib
{
    [Guid("326A5962-1477-11D4-9461-006094EB3826")]
    [ComImport]
    [TypeIdentifier]
    public interface Inertia : INFITF.AnyObject, INFITF.CATBaseDispatch, INFITF.CATBaseUnknown
    {
        double Mass
        {
            [DispId(1610940419)]
            get;
        }
        /// <summary>
        /// [In, Out] marshals the array both ways, so values the callee writes come back in the
        /// array the caller created beforehand.
        /// </summary>
        [DispId(1610940420)]
        void GetCOGPosition(
            [In, Out] Array oCoordinates);
        [DispId(1610940421)]
        void GetInertiaMatrix(
            [In, Out] Array oMatrix);
        [DispId(1610940422)]
        void GetPrincipalAxes(
            [In, Out] Array oComponents);
        [DispId(1610940423)]
        void GetPrincipalMoments(
            [In, Out] Array oValues);
    }
}
