/*
 * Floating combat text on a pooled label. csHUDManager activates it, then sends SetColorCode and,
 * for damage, SetLabel by message. OnEnable makes it rise 75 units over half a second, and the
 * object then deactivates itself for reuse.
 */
using UnityEngine;


public class csHUD : MonoBehaviour
{
	private const string missStr = "miss";
	private const string criStr = "critical ";
	private const string rngStr = "out of range";
	
	
	private UILabel lbl;
	private Transform tf;
	private GameObject go;
	
	private readonly Color miss = Color.yellow;
	private readonly Color critical = Color.green;
	private readonly Color red = Color.red;
	private readonly Color blue = Color.cyan;
	
	
	private readonly LeanTweenType easeType = LeanTweenType.easeOutQuad;
	
	
	void Awake()
	{
		lbl = GetComponent<UILabel>();
		tf = transform;
		
		go = this.gameObject;
	}
	
	
	void SetColorCode(int code)
	{
		// Clearing the text first stops a reused label from keeping old text. SetLabel appends the
		// damage, so code 1 with 120 shows "critical 120". An unknown code leaves the text empty
		// and the colour from its last use.
		lbl.text = string.Empty;
		
		switch( code )
		{
			//miss
			case 0:
				lbl.color = miss;
				lbl.text = missStr;
				break;
				//critical
			case 1:
				lbl.color = critical; 
				lbl.text = criStr;
				break;
				//player's damage
			case 2:
				lbl.color = red;
				break;
				//out of range
			case 3:
				lbl.color = blue;
				lbl.text = rngStr;
				break;
				
		}
	}
	
	
	void SetLabel(int dmg)
	{
		lbl.text += dmg.ToString();
	}
	
	
	void OnEnable()
	{
		float tempY = tf.localPosition.y;
		// The rise starts from wherever the label sits when enabled, so its position must be set
		// before activation.
		LeanTween.moveLocalY(go, tempY + 75f, 0.5f).setEase(easeType).setOnComplete( OnEnd );
		
		
	}
	
	void OnEnd()
	{
		gameObject.SetActive(false);
	}
	

}
