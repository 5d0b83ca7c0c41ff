using UnityEngine;

// Deals damage to the given hit points on collision with masked layers
public class MyCollision : MonoBehaviour {
    public LayerMask mask;  // which elements to check collision with
    public Hitpoints myHp;      // hit points receiving the damage
    public int defaultDamage = 1;

    void OnCollisionEnter(Collision other){
        // Shifts the layer index to its mask bit, e.g. layer 8 gives 256, and tests that bit.
        if( (1<<other.gameObject.layer & mask) != 0){   // the object belongs to the mask
            Debug.Log(gameObject.name + " took damage from " + other.gameObject.name);
            if(myHp!=null){
                // Damage is always defaultDamage; the other object's name is passed as the source.
                myHp.GotHit(defaultDamage, other.gameObject.name);
            }
        }
    }
}
