/*
 * Acts as a ProCamera2D position delta changer that stops camera movement at boundary colliders.
 * With UseMoveIn set, it hands the delta to MoveInColliderBoundaries along with the current screen
 * size. Otherwise it casts rays from a chosen centre toward the four screen edges and adds a
 * correction for each hit to the requested delta. When the component is disabled the delta is
 * returned unchanged.
 */
using Assets.CodeBase.Common.Extensions;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;

namespace View.Controllers.MainCamera
{
    public class WarpCameraBoundaries : ProCamera2DGeometryBoundaries, IPositionDeltaChanger 
    {
        public bool UseMoveIn;

        private RaycastHit _raycastHit;
        
        public Vector3 AdjustDelta(float deltaTime, Vector3 originalDelta)
        {
            if (!enabled)
                return originalDelta;
            
            if (UseMoveIn)
                return MoveIn(originalDelta);

            
            Vector2 worldSize = ProCamera2D.ScreenSizeInWorldCoordinates;
            
           
            Vector3 currentCenter = ProCamera2D.transform.position;
            // Rebuilds the centre from its horizontal and vertical axis parts, so the check works
            // in whichever axis plane the camera uses.
            Vector3 currentCameraCenter = VectorHV(Vector3H(currentCenter), Vector3V(currentCenter));
            Vector3 newCenter = currentCameraCenter + originalDelta;
            // Rays start from the targets' midpoint if it lies inside the camera rect at the new
            // position, and from the new camera centre otherwise.
            Vector3 rayCenter = RaycastCenter(newCenter, worldSize);
            return CheckBoundary(originalDelta, currentCameraCenter, rayCenter, worldSize);
        }

        private Vector3 RaycastCenter(Vector3 newCameraCenter, Vector2 size)
        {
            Vector3 targetsMidPoint = ProCamera2D.TargetsMidPoint;
            var cameraRect = new Rect(newCameraCenter.XY() - size / 2f, size);

            if (!cameraRect.Contains(targetsMidPoint))
                targetsMidPoint = newCameraCenter;
            
            return targetsMidPoint;
        }

        /// <summary>
        /// Checks left, right, up and down at half the screen width or height and sums the four
        /// corrections into the delta.
        /// </summary>
        private Vector3 CheckBoundary(Vector3 originalDelta, Vector3 cameraOrigin, Vector3 rayCenter, Vector2 size) =>
            originalDelta + 
            CheckDirection(cameraOrigin, rayCenter, originalDelta, VectorHV(-size.x/2f, 0)) +
            CheckDirection(cameraOrigin, rayCenter, originalDelta, VectorHV(size.x/2f, 0)) +
            CheckDirection(cameraOrigin, rayCenter, originalDelta, VectorHV(0, size.y/2f)) +
            CheckDirection(cameraOrigin, rayCenter, originalDelta, VectorHV(0, -size.y/2f));
        
        // ReSharper disable once InconsistentNaming
        private Vector3 MoveIn(Vector3 originalDelta)
        {
            MoveInColliderBoundaries.CameraSize = ProCamera2D.ScreenSizeInWorldCoordinates;
            return MoveInColliderBoundaries.Move(originalDelta);
        }

        private Vector3 CheckDirection(Vector3 originCenter, Vector3 rayCenter, Vector3 originalDelta, Vector3 direction)
        {
            Vector3 boundariesToOriginDelta = originCenter + originalDelta;
            Vector3 raycastDistanceVector = rayCenter - boundariesToOriginDelta;
            Vector3 directionNorm = direction.normalized;
            // This is the distance from the ray origin to the screen edge, plus 0.001. With a half
            // width of 8 to the right and a ray origin 2 right of the new centre, it is (8,0) -
            // (2,0) + (0.001,0) = (6.001,0).
            Vector3 boundariesToBoxDistanceVectorV = direction - VectorHV(Vector3H(raycastDistanceVector) * Mathf.Abs(Vector3H(directionNorm)),
                Vector3V(raycastDistanceVector) * Mathf.Abs(Vector3V(directionNorm))) + directionNorm * 1E-3f;

            // Uses 3D physics, so the boundaries must be 3D colliders on BoundariesLayerMask.
            if (Physics.Raycast(rayCenter, directionNorm, out _raycastHit,
                    boundariesToBoxDistanceVectorV.magnitude, (int)BoundariesLayerMask))
            {
                // Continuing the example, a hit at x = 5 from the origin gives 5 - 6.001 = -1.001,
                // which pulls the camera left so its edge stops at the wall.
                return _raycastHit.point - boundariesToBoxDistanceVectorV - rayCenter;
            }

            return Vector3.zero;
        }
    }
}
