/*
 * Plays the music sources at a shared volume. Each source's base volume is kept in vols, and the
 * volume it plays at is always the base times csData's MscVol, so volume steps and clip swaps
 * rescale from the stored base rather than from the current level.
 */
using UnityEngine;

public class csMusic : MonoBehaviour 
{
	private static csMusic inst;
	public static csMusic Inst 
	{
		get
		{
			if(inst == null)
			{
				inst = FindObjectOfType<csMusic>();
			}
			return inst;
		}
	}
	[SerializeField] private AudioSource[] sources;
	[SerializeField] private AudioClip[] bgms;
	/// <summary>
	/// Base volumes, copied in Start from the inspector values; for example base 0.5 with MscVol
	/// 0.6 plays at 0.3.
	/// </summary>
	private float[] vols;
	
	void Awake()
	{
		vols = new float[sources.Length];
	}
	
	void Start()
	{
		for(int i = 0; i < vols.Length; i ++)
		{
			vols[i] = sources[i].volume;
		}
		for(int i = 0; i < sources.Length; i++)
		{
			sources[i].volume = vols[i] * csData.Inst.MscVol;
		}
		if(!csData.Inst.isMscMute)
		{
			TurnOn();
		}
	}
	public void TurnOff()
	{
		for(int i = 0; i < sources.Length; i++)
		{
			sources[i].Stop();
		}
	}
	public void TurnOn()
	{
		if(csData.Inst.isMscMute)
		{
			return;
		}
		for(int i = 0; i < sources.Length; i++)
		{
			sources[i].Play();
		}
	}
	public void VolumeUp()
	{
		csData.Inst.MscVol += .2f;
		for(int i = 0; i < sources.Length; i++)
		{
			sources[i].volume = vols[i] * csData.Inst.MscVol;
		}
		csLobbyManager.Inst.mscVolBarSpr.fillAmount = csData.Inst.MscVol;
	}
	public void VolumeDown()
	{
		csData.Inst.MscVol -= .2f;
		for(int i = 0; i < sources.Length; i++)
		{
			sources[i].volume = vols[i] * csData.Inst.MscVol;
		}
		csLobbyManager.Inst.mscVolBarSpr.fillAmount = csData.Inst.MscVol;
	}
	public void ChangeBgm(int sourceID, int bgmID, float vol, bool loop)
	{
		sources[sourceID].clip = bgms[bgmID];
		sources[sourceID].loop = loop;
		vols[sourceID] = vol;
		sources[sourceID].volume = vol * csData.Inst.MscVol;
		// TurnOn returns early while music is muted, so a swapped clip stays silent until unmuted.
		TurnOn();
	}
}
