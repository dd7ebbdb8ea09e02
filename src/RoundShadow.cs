/*
 * Places a flat shadow under the equipped lure each frame. It casts a ray straight down from the
 * lure root onto the Ground layer; when ground is near, it scales, tilts and positions this object
 * at the hit point, pulled back toward the player, and otherwise it hides the mesh. Per-lure scale
 * and offset come from Bass3Define tables indexed by the current lure type. The shadow is also
 * hidden while FishManager reports a fight.
 */
using UnityEngine;

public class RoundShadow : MonoBehaviour
{
    [SerializeField]
    private float raycastOffsetHeight;

    private MeshRenderer mMeshRenderer;

    private int mLayerMask = 0;

    [SerializeField]
    public Vector3 mScale;

    [SerializeField]
    public Vector3 mRayPos;

    // Use this for initialization
    void Start()
    {
        mMeshRenderer = transform.GetComponentInChildren<MeshRenderer>();

        if (mMeshRenderer == null)
        {
            Debug.LogError("no MeshRenderer in " + gameObject.name);
        }

        // Builds a mask with only the Ground layer's bit set, so the ray ignores colliders on
        // every other layer.
        mLayerMask = 1 << LayerMask.NameToLayer("Ground");

    }

    // Update is called once per frame
    void LateUpdate()
    {
        // Runs in LateUpdate, after every Update, so the lure's position for this frame is already
        // final. With no parent, the shadow is hidden and the rest of the frame is skipped.
        if(transform.parent == null)
        {
            mMeshRenderer.enabled = false;
            Debug.LogError("no parent!");

            return;
        }

        RaycastHit raycastHit;

        //rootから生やしているので
        Vector3 rayPos = Singleton<PlayerManager>.Instance.CurrentEquipLureRoot.transform.position;

        // Lifting the start point by the offset keeps the ray starting above the ground when the
        // lure root sits on it or just below it.
        rayPos.y += raycastOffsetHeight;

        bool isHit = Physics.Raycast(rayPos, -Vector3.up, out raycastHit, Mathf.Infinity, mLayerMask);

        int currentLureType = (int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure;

        if(isHit)
        {
            // Only ground closer than 2 units below the ray start gets a shadow; farther ground,
            // or a miss, hides the mesh.
            if(raycastHit.distance < 2.0f)
            {
                //地面の影の位置
                Vector3 normalOffset = raycastHit.point;

                transform.localScale = Bass3Define.LureShadowOffsetScale[currentLureType];

                Vector3 hitNormalDir = raycastHit.normal;

                Vector3 rayDir = Singleton<PlayerManager>.Instance.SummaryLure.transform.position - Singleton<PlayerManager>.Instance.Player.transform.position;

                // Takes the player-to-lure direction and gives it the normal's height, so its
                // cross product with the normal gives a vector across the line of travel.
                rayDir.y = hitNormalDir.y;

                Vector3.Normalize(hitNormalDir);
                Vector3.Normalize(rayDir);

                Vector3 crossA = Vector3.Cross(hitNormalDir, rayDir);
                Vector3.Normalize(crossA);

                Vector3 crossB = Vector3.Cross(hitNormalDir, crossA);
                Vector3.Normalize(crossB);




                Debug.DrawRay(raycastHit.point, crossA * 100.0f, Color.red);
                Debug.DrawRay(raycastHit.point, hitNormalDir * 100.0f, Color.blue);
                Debug.DrawRay(raycastHit.point, crossB * 100.0f, Color.green);
                Debug.DrawRay(raycastHit.point, -crossA * 100.0f, Color.white);



                crossA.y = 0;

                // Quaternion products apply right to left: the shadow's right axis is first turned
                // onto the flattened crossA, then its up axis is turned onto the ground normal.
                transform.rotation = Quaternion.FromToRotation(Vector3.up, hitNormalDir) * Quaternion.FromToRotation(Vector3.right, crossA);



                //プレイヤーからみてどっち方向に進めるか
                Vector3 playerToLure = Singleton<PlayerManager>.Instance.SummaryLure.transform.position - Singleton<PlayerManager>.Instance.Player.transform.position;
                playerToLure.y = 0;

                playerToLure = Vector3.Normalize(playerToLure);



                // Puts the shadow 0.02 units above the hit point height, measured down from the ray
                // start, to keep it from z-fighting with the ground.
                normalOffset.y = rayPos.y - (raycastHit.distance - 0.02f);

                // Shifts the shadow along the flat player-to-lure direction by the lure type's
                // offset, toward the player when that offset is positive.
                transform.position = normalOffset - (playerToLure * Bass3Define.LureShadowOffsetPosZ[currentLureType]);

                if (Singleton<FishManager>.Instance.IsFighting)
                {
                    mMeshRenderer.enabled = false;
                }
                else
                {
                    mMeshRenderer.enabled = true;
                }

                Debug.DrawRay(rayPos, -Vector3.up * raycastHit.distance, Color.red);
            }
            else
            {
                mMeshRenderer.enabled = false;
                Debug.DrawRay(rayPos, -Vector3.up * raycastHit.distance, Color.yellow);
            }
        }
        else
        {
            mMeshRenderer.enabled = false;
            Debug.DrawRay(rayPos, -Vector3.up * raycastHit.distance, Color.red);
        }

        


        
    }
}
