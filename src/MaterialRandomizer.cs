/*
 * Gives the object's renderer one material picked at random from MyDresses on Awake.
 */
using UnityEngine;

public class MaterialRandomizer : MonoBehaviour {
	
	public Material[] MyDresses;
	int RandomDress;
	
	void Awake () 
	{
	// An empty array leaves the current material unchanged.
	if(MyDresses.Length > 0)
	{
		RandomDress = Random.Range(0,MyDresses.Length);
		for(int i=0; i<MyDresses.Length;i++)
		{
			if(i == RandomDress)
			{
				gameObject.renderer.material = MyDresses[i];
			}
		}
		}
	}
}
