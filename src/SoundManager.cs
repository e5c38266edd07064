/*
 * Plays the game's sound effects through one AudioSource on its own object. Awake stores the
 * instance and that source, and each Make method passes one clip to PlayOneShot. Other scripts
 * reach it through the static Instance, so Awake must have run before their first call.
 */
using UnityEngine;

/// <summary>
/// Plays each game sound once on this object's AudioSource.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;

    public AudioClip clickSound, unlockSound, missSound, blastSound, smallBlastSound, explosionSound;
    public AudioClip fireSound, skillSound, swordSound, teleportSound, throwSound;
    /// <summary>
    /// Needs at least one clip, since an index is always taken from it.
    /// </summary>
    public AudioClip[] hitSounds;

    AudioSource audioSource;

    void Awake(){
        Instance = this;
        audioSource = GetComponent<AudioSource>();
    }

    public void MakeClickSound(){
        audioSource.PlayOneShot(clickSound);
    }

    public void MakeUnlockSound(){
        audioSource.PlayOneShot(unlockSound);
    }

    public void MakeMissSound(){
        audioSource.PlayOneShot(missSound);
    }

    /// <summary>
    /// One of the hit sounds, picked at random.
    /// </summary>
    public void MakeRandomHitSound(){
        // The int Range excludes its max, so with two clips the index is 0 or 1.
        audioSource.PlayOneShot(hitSounds[Random.Range(0, hitSounds.Length)]);
    }

    public void MakeBlastSound(){
        audioSource.PlayOneShot(blastSound);
    }

    public void MakeSmallBlastSound(){
        audioSource.PlayOneShot(smallBlastSound);
    }

    public void MakeExplosionSound(){
        audioSource.PlayOneShot(explosionSound);
    }

    public void MakeFireSound(){
        audioSource.PlayOneShot(fireSound);
    }

    public void MakeSkillSound(){
        audioSource.PlayOneShot(skillSound);
    }

    public void MakeSwordSound(){
        audioSource.PlayOneShot(swordSound);
    }

    public void MakeTeleportSound(){
        audioSource.PlayOneShot(teleportSound);
    }

    public void MakeThrowSound(){
        audioSource.PlayOneShot(throwSound);
    }
}
