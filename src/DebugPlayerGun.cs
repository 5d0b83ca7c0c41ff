/*
 * Fires test shots from this object on a timer. Every fireRate seconds, Update fires one shot
 * straight ahead when slot 0 is selected and three spread shots otherwise. Number keys 1 to 9
 * choose the slot, kept within the length of bulletPrefabs. Each shot takes a standard bullet from
 * the pool, places and aims it at this object, and activates it.
 */
using UnityEngine;

public class DebugPlayerGun : MonoBehaviour {

    /// <summary>
    /// Time after which the next volley may fire; starting at 0 lets the first volley go out almost
    /// at once.
    /// </summary>
    float nextFire = 0;
    public float fireRate = 0.4f;

    int currentBullet = 0;
    public GameObject[] bulletPrefabs;

    Transform playerTransform;

    // Use this for initialization
    void Start () {
        playerTransform = transform;
	}
	
	// Update is called once per frame
	void Update () {
        ChangeBullet();

        if (Time.time > nextFire)
        {
            if (currentBullet == 0)
            {
                Fire(playerTransform.forward);
            }
            else
            {
                // The side directions are forward ∓ 0.3·right, about 16.7 degrees to either side
                // (atan 0.3); LookRotation in Fire takes care of their length.
                TripleFire(playerTransform.forward, playerTransform.forward - playerTransform.right * 0.3f, playerTransform.forward + playerTransform.right * 0.3f);
            }
            nextFire = Time.time + fireRate;
        }
	}

    void ChangeBullet()
    {
        if(Input.GetKeyDown(KeyCode.Alpha1))
        {
            currentBullet = 0;
        }
        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            currentBullet = 1;
        }
        if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            currentBullet = 2;
        }
        if (Input.GetKeyDown(KeyCode.Alpha4))
        {
            currentBullet = 3;
        }
        if (Input.GetKeyDown(KeyCode.Alpha5))
        {
            currentBullet = 4;
        }
        if (Input.GetKeyDown(KeyCode.Alpha6))
        {
            currentBullet = 5;
        }
        if (Input.GetKeyDown(KeyCode.Alpha7))
        {
            currentBullet = 6;
        }
        if (Input.GetKeyDown(KeyCode.Alpha8))
        {
            currentBullet = 7;
        }
        if (Input.GetKeyDown(KeyCode.Alpha9))
        {
            currentBullet = 8;
        }
        // A slot with no prefab entry falls back to 0; with an empty array, every key resets the
        // slot to 0.
        if (currentBullet < 0 || currentBullet >= bulletPrefabs.Length)
        {
            currentBullet = 0;
        }
    }

    void Fire(Vector3 suunta)
    {
        // LookRotation needs a non-zero direction, so a zero vector fires nothing.
        if(suunta == Vector3.zero)
        {
            return;
        }
        GameObject obj = PoolManager.Instance.GetPrefab("standard");
        // Nothing fires when the pool has no standard bullet to give.
        if(obj == null)
        {
            return;
        }
        obj.transform.position = playerTransform.position;
        obj.transform.rotation = Quaternion.LookRotation(suunta);
        obj.SetActive(true);
    }

    void TripleFire(Vector3 suunta, Vector3 suunta2, Vector3 suunta3)
    {
        Fire(suunta);
        Fire(suunta2);
        Fire(suunta3);
    }

}
