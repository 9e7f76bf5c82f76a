using UnityEngine;

public class csLoad : MonoBehaviour
{
	void Awake()
	{
		// Invoke finds the method by name.
		Invoke("LoadScene", 0.1f);
	}
	
	void LoadScene()
	{
		Application.LoadLevel(csData.Inst.sceneName);
	}
}
