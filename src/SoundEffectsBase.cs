/*
 * Base for per-object sound players: callers such as BallLife and the benders call these virtual
 * methods, and subclasses override them to send the matching clip to AudioManager.
 */
using UnityEngine;

public class SoundEffectsBase : MonoBehaviour
{
	public AudioManager		audioManager;
	public AudioClip		audioClipDefault;
	public AudioClip		audioClipAlternative;
	public AudioClip		audioClipSeverConnection;
	
	/// <summary>
	/// Empty here, so a call on a subclass that doesn't override it plays nothing.
	/// </summary>
	public virtual void PlayClipDefault()
	{}
	
	public virtual void PlayClipDefault(bool loop)
	{}
	
	public virtual void PlayClipAlternative()
	{}
	
	public virtual void PlayClipAlternative(bool loop)
	{}
	
	public virtual void PlayClipSeverConnection()
	{}
	
	public virtual void PlayClipSeverConnection(bool loop)
	{}
}
