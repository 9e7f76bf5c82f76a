/*
 * Places pooled HUD labels over world positions. A point 0.4 units above the target goes through
 * the game camera's viewport into the UI camera's world space, and z is set to 0. The label then
 * receives its code and damage by message.
 */
using UnityEngine;

public class csHUDManager : MonoBehaviour {
	
	private static csHUDManager inst = null;
	public static csHUDManager Inst{
		get { return inst; }
	}
	
	private Camera gameCamera;
	private Camera uiCamera;
	
	
	private readonly Vector3 offsetVec = new Vector3(0f, 0.4f, 0f);
	
	void Awake()
	{
		inst = this;
		// Cameras are cached here; the three-argument HUDUpdate looks them up on each call
		// instead.
		gameCamera = Camera.main;
		uiCamera = UICamera.mainCamera;
	}
	
	
	void Start()
	{
		
	}
	
	void OnCoinEnd(object ob)
	{
		// The argument must be a GameObject, or the cast throws.
		GameObject coin = (GameObject)ob;
		coin.SetActive(false);
	}
	
	const string colorCodeStr = "SetColorCode";
	const string setLabelStr = "SetLabel";
	const string setSprite = "SetSprite";
	
	public void HUDUpdate(Vector3 pos, int code) 
	{
		pos = gameCamera.WorldToViewportPoint(pos + offsetVec);
		pos = uiCamera.ViewportToWorldPoint(pos);
		pos.z = 0;
		
		Transform tf = csObjectPool.Inst.GetHUD();
		// Position is set before SetActive because csHUD's OnEnable starts its rise from the
		// current position.
		tf.position = pos;
		tf.gameObject.SetActive(true);
		
		
		tf.SendMessage(colorCodeStr, code, SendMessageOptions.DontRequireReceiver);
		
	}
	public void HUDUpdate(Vector3 pos, int code, int dmg) 
	{
		pos = Camera.main.WorldToViewportPoint(pos + offsetVec);
		pos = UICamera.mainCamera.ViewportToWorldPoint(pos);
		pos.z = 0;
		
		Transform tf = csObjectPool.Inst.GetHUD();
		tf.position = pos;
		tf.gameObject.SetActive(true);
		
		
		tf.SendMessage(colorCodeStr, code, SendMessageOptions.DontRequireReceiver);		
		// Order matters: SetColorCode clears or sets the prefix text before SetLabel appends the
		// damage.
		tf.SendMessage(setLabelStr, dmg, SendMessageOptions.DontRequireReceiver);
		
	}
	
}
