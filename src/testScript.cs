/*
 * Start runs a demo that calls three MathAction delegates, built from a named method, an anonymous
 * method and a lambda. It logs 9, 25 and 83.740234375. Update resizes the Image to its sprite's
 * native size each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class testScript : MonoBehaviour 
{
	private delegate double MathAction(double num);
	private static MathAction ey;
	private static MathAction ez;
	// Use this for initialization
	void Start () 
	{
		Main();
	}
	
	static double Double(double input)
	{
		return input * 2;
	}
	static void Main()
	{
		MathAction ma = Double;
		double multByTwo = ma(4.5);
		Debug.Log("multByTwo:" + multByTwo);
		
		MathAction square = delegate(double input)
		{
			return input * input;
		};
		double s = square(5);
		Debug.Log("square:" + s);
		
		MathAction cube = (input) => 
		{
			return input * input * input; 
		};
		double c = cube(4.375);
		Debug.Log("cube:" + c);
	}
	
	// Update is called once per frame
	void Update () 
	{
		GetComponent<Image>().SetNativeSize();
	}
}
