/*
 * Keeps the camera 6 units right of the target and 2 above it, leaves its own z unchanged, and
 * eases the orthographic size toward a value that scales with camera height. Update also measures
 * how high the target climbs. While MaxDistanceFound is false, which is its initial value, it
 * follows the rising y from the TakeOffPosition height. At the first frame y stops rising, it
 * stores the peak minus the start in MaxDistance. Start publishes the instance through
 * _CameraFallow.
 */
using UnityEngine;

public class CameraFallow : MonoBehaviour
{
    public LayerMask _Layer;

    public Transform _TargetObject;
    public bool _SmoothFallow = false;

    public Transform _PathCamera;

    private Vector3 mprevPosition;
    private Transform mcurrentObject;
    private RaycastHit mHit;
    private Vector3 mcurrentVelocity = new Vector3(1.0f, 1.0f, 1.0f);
    private float mfmaxSpeed = 0.03f;
    private float mfHitDistance;
    private float mfMaxDistance;
    private float mfCarTakeOffPosition;
    private float mfCurPosition;
    private bool mbMaxDistanceIsFound = false;
    private Vector3 temp;
    private float mfOrthoGraphicSize;
    private Transform mTtransform;
    private Vector3 mvCameraPosition;
    public static CameraFallow _CameraFallow = null;

    void Start()
    {
        _CameraFallow = this;
        Application.targetFrameRate = 60;
        mTtransform = transform;
    }
    
    void Update()
    {
        if (_TargetObject == null)
        {
            return;
        }
        
        if (!mbMaxDistanceIsFound)
        {
            // Example: with a start of 2 and y values 3, 5, then 4, the peak is 5 and MaxDistance
            // is 3. A y equal to the peak also ends the search.
            if (mfCurPosition < _TargetObject.position.y)
            {
                mfCurPosition = _TargetObject.position.y;
            }
            else
            {
                mbMaxDistanceIsFound = true;
                mfMaxDistance = mfCurPosition - mfCarTakeOffPosition;
            }
        }
        
        mvCameraPosition.Set(_TargetObject.position.x+6,_TargetObject.position.y+2,transform.position.z);
        mTtransform.position = mvCameraPosition; 
    }
    
    void LateUpdate()
    {
        if (_TargetObject != null)
        {
            // The size is 4y/2.2, clamped to the range 6 to 15.5. A camera y of 5 gives about
            // 9.09, and any y below 3.3 or above about 8.53 hits a bound.
            mfOrthoGraphicSize = (transform.position.y * 4) / 2.2f;
            if (mfOrthoGraphicSize >= 15.5f)
            {
                mfOrthoGraphicSize = 15.5f;
            }
            if (mfOrthoGraphicSize <= 6.0f)
            {
                mfOrthoGraphicSize = 6.0f;
            }
            
            // The size changes by at most 3 per second, so sudden height changes ease in rather
            // than snap.
            mTtransform.camera.orthographicSize = Mathf.MoveTowards(mTtransform.camera.orthographicSize, mfOrthoGraphicSize, 3 * Time.deltaTime);
        }
    }
    
    public float MaxDistance
    {
        set { mfMaxDistance = value; }
        get { return mfMaxDistance; }
    }

    public bool MaxDistanceFound
    {
        set { mbMaxDistanceIsFound = value; }
    }

    public float TakeOffPosition
    {
        set
        {
            mfCarTakeOffPosition = value;
            // This also resets the running peak, so the next search starts from the takeoff height
            // rather than from an earlier peak.
            mfCurPosition = mfCarTakeOffPosition;
        }
        get { return mfCarTakeOffPosition; }
    }
    
    public void SetCamera()
    {
        mTtransform.camera.orthographicSize = 7.0f;
    } 
}
