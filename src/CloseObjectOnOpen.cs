/*
 * When enabled after a level has finished, hides objectToClose; otherwise it leaves it as it is.
 */
using UnityEngine;

public class CloseObjectOnOpen : MonoBehaviour
{
	public GameObject objectToClose;
	
	void Start()
	{
	
	}
	
	void OnEnable()
	{
		if(GameManager.hasFinishedLevel){
			objectToClose.SetActive(false);
		}
	}
	
	void Update()
	{
	}
}
