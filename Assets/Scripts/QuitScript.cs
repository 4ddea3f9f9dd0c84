/*
 * Execute closes the running application through Application.Quit.
 */
using UnityEngine;

public class QuitScript : MonoBehaviour {
	public void Execute()
	{
		Application.Quit();
	}
}
