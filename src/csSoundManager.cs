/*
 * Builds a fixed pool of AudioSource channels on this GameObject. PlaySound puts a clip on the
 * first idle one. The request is dropped when SFX is muted or every channel is busy.
 */
using UnityEngine;
using System.Collections.Generic;

public class csSoundManager : MonoBehaviour {

    public int channelCount;

    private IList<AudioSource> _channels;

    public AudioClip[] clips;

    /// <summary>
    /// channelCount must be set before Awake; later changes are not picked up, and FindChannel
    /// indexes with it.
    /// </summary>
    public void Awake() {
       _channels = new List<AudioSource>();
       for (int i = 0; i < channelCount; i++) {
            _channels.Add(gameObject.AddComponent<AudioSource>());
       }
    }

	void Start(){
		foreach (AudioSource channel in _channels)
		    channel.playOnAwake = false;
	}

    public void PlaySound(int id, bool loop, float vol) {
		if(csData.Inst.isSFXMute)
			return;
		
		// Returns -1 when every channel is playing, so no running sound is cut off.
		int empty = FindChannel();
		if(empty == -1)
			return;
		
		// The id indexes clips directly.
		_channels[empty].clip = clips[id];
		_channels[empty].loop = loop;
		_channels[empty].volume = vol;
		_channels[empty].Play();
	}

    public void AllStopSound() {
       foreach (AudioSource channel in _channels)
          channel.Stop();
    }

    /// <summary>
    /// A looping clip keeps its channel busy until AllStopSound stops it.
    /// </summary>
    public int FindChannel() {
       for (int i = 0; i < channelCount; i++) {
          if (_channels[i] != null)
             if (!_channels[i].isPlaying)
                return i;
       }
       return -1;
    }
	
	/// <summary>
	/// This only mutes the channels; they keep playing, and ResumeSound unmutes them all.
	/// </summary>
	public void StopSound(){
	   foreach (AudioSource channel in _channels)
			channel.mute = true;
	}
	
	/// <summary>
	/// Only unmutes; channels that finished or were stopped do not restart.
	/// </summary>
	public void ResumeSound(){
	   foreach (AudioSource channel in _channels)
			channel.mute = false;
	}
}
