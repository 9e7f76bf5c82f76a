/*
 * Fills a loading bar over maxTime seconds, then reads csApp42. If isGajja is set, or the stored
 * update code is newer than the current one, it shows a message and the version object and waits
 * for Escape to quit. Otherwise it loads scene 1.
 */
using UnityEngine;
using System.Collections;

public class csSplash : MonoBehaviour {

	[SerializeField] private GameObject version;
	[SerializeField] private UISprite barSpr;
	[SerializeField] private UILabel barLbl;

	private bool isOver = false;
	
	private float fTime = 0.0f;
	private float maxTime = 1.0f;
	
	void Start(){

	}
	
	void Update(){
		if(isOver)
			return;
		
		fTime += Time.deltaTime;

		barSpr.fillAmount = fTime / maxTime;

		// Once past maxTime, this re-checks every frame until csApp42 finishes its check; isOver
		// then stops further updates.
		if(fTime >= maxTime){
			if(csApp42.Inst.isGajja){
				isOver = true;
				barLbl.text = "Get Genuine";
				version.SetActive(true);
				StartCoroutine("WaitForQuit");
				return;
			}

			if(csApp42.Inst.isCheckComplete){
				isOver = true;
				if(csApp42.Inst.currentCode < csApp42.Inst.updateCode){
					barLbl.text = "New version is available";
					version.SetActive(true);
					StartCoroutine("WaitForQuit");
				}
				else{
					LoadScene();
				}
			}
		}
	}
	
	void LoadScene(){
		Application.LoadLevel(1);	
	}

	/// <summary>
	/// Opens the fixed store listing through the system URL handler.
	/// </summary>
	public void Download(){
		string url = "https://play.google.com/store/apps/details?id=com.bririfen.nnmfghtr3paid";
		Application.OpenURL(url);
	}
	
	/// <summary>
	/// Runs every frame with no end; it is started by name, so the string must match this method.
	/// </summary>
	IEnumerator WaitForQuit(){
		while(true){
			if(Input.GetKeyDown(KeyCode.Escape)){
				Quit();
			}

			yield return null;
		}
	}
	
	void Quit(){
		Application.Quit();
	}
}
