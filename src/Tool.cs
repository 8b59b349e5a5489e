/*
 * Shows the "chanzi" child for a fry dish and "shaozi" otherwise, and gives that utensil another
 * second of stirring through NewTime.
 */
using UnityEngine;

public class Tool : MonoBehaviour
{

	public void AriseTool(){
		string type = PlayerPrefs.GetString("dodish","fry");
		if(type == "fry")
		{
				transform.Find("chanzi").gameObject.SetActive(true);
				transform.Find("chanzi").GetComponent<Shaozi>().NewTime();
		}else{
				transform.Find("shaozi").gameObject.SetActive(true);
				transform.Find("shaozi").GetComponent<Shaozi>().NewTime();

		}
	}
}
