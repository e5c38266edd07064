/*
 * Explosion ray. Between Explosion and FinishExplosion, each frame it casts a ray of length from
 * rayOrigion along the object's facing. Every Enemy-tagged collider on the ray gets DieBySkill, a
 * hit effect and a hit sound.
 */
using UnityEngine;
using Assets.SRC.codes.enemy;

public class CellExplosionBomb : MonoBehaviour
{
    RaycastHit2D[] hits;
    public bool hasExplosion = false;

    public Transform rayOrigion;
    public float length;

    void Update()
    {
        if(hasExplosion){
            Debug.DrawRay(rayOrigion.position, GetRayDirection() * length, Color.red);
            // Runs every frame while active, so an enemy that stays on the ray is hit again each
            // frame. Unlike the player's ray, a single hit counts.
            hits = Physics2D.RaycastAll(rayOrigion.position, GetRayDirection(), length);
            if(hits.Length > 0)
            {
                foreach (RaycastHit2D hit in hits)
                {
                    if (hit.collider.tag == "Enemy")
                    {
                        hit.collider.gameObject.GetComponent<AbstractEnemyScript>().DieBySkill();
                        SpecialEffectsHelper.Instance.GenRandomEffect(hit.collider.gameObject);
                        SoundManager.Instance.MakeRandomHitSound();
                    }
                }
            }
        }
        
    }

    /// <summary>
    /// Reads the quaternion y component: 0 means unrotated and aims right, and any Y rotation aims
    /// left.
    /// </summary>
    public Vector2 GetRayDirection(){
        if(transform.rotation.y == 0){
            return new Vector2(1f, 0);
        }else{
            return new Vector2(-1f, 0);
        }
    }

    public void Explosion(){
        hasExplosion = true;
    }

    public void FinishExplosion(){
        hasExplosion = false;
    }

    /// <summary>
    /// Deactivates rather than destroys, so the object can be enabled again.
    /// </summary>
    public void Destroy(){
        gameObject.SetActive(false);
    }
}
