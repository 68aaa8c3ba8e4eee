using UnityEngine;
using System.IO;


public class TIMINg : MonoBehaviour {
	
	public GUIText texto;
	public GUIText mejorpuntaje;
	
	void Start () {
		
		string inputString = "puntaje";
		// The best score is read from a relative path next to the build data.
		StreamReader theReader = new StreamReader("Safari Race_v2_Data/"+inputString+".txt");
		string linea = theReader.ReadLine(); 
		theReader.Close();  
		
		string valorstring =GeneralVars.npuntaje.ToString();
		
		int mejor;
		// Compares numbers when the saved line parses as an int, otherwise falls back to string
		// comparison.
		bool esMenor = int.TryParse(linea, out mejor) ? mejor < GeneralVars.npuntaje : string.Compare(linea, valorstring) < 0;
		if (esMenor)// verdadero si es menor
		{
			StreamWriter theWriter = new StreamWriter("Safari Race_v2_Data/"+inputString+".txt");
			theWriter.WriteLine(valorstring); 
			theWriter.Flush();
			theWriter.Close();  
			// After saving, the new score is shown as the best score.
			linea =valorstring;
			
		}
		
		mejorpuntaje.text = "Mejor puntaje: "+(linea);
		texto.text = valorstring;	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
