using UnityEngine;

/// <summary>
/// Plays the game's sound effects by name.
/// </summary>
public class SoundManager : Singleton<SoundManager>
{
    [SerializeField, Header("効果音")]
    private AudioClip[] m_SE;

    public void PlaySE(string name)
    {
        GetComponent<AudioSource>().PlayOneShot(System.Array.Find(m_SE, clip => clip.name == name));
    }
}
