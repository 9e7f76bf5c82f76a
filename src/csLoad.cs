using UnityEngine;

public class csLoad : MonoBehaviour
{
	void Awake()
	{
		// Invoke finds the method by name, so renaming a breaks loading silently.
		Invoke("a", 0.1f);
	}
	
	void a()
	{
		Application.LoadLevel(csData.Inst.sceneName);
	}
}
