/*
 * Component whose Awake is empty, so adding it runs no code.
 */
using UnityEngine;

public class csOnlyForAndroid : MonoBehaviour
{
	void Awake()
	{
		
	}
}
