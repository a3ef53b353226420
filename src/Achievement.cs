/*
 * Colours an achievement entry red, or green once the stored "Achiv"+numero value is above zero.
 * With numero 3, the localization keys are AchivTitle3 and AchivText3.
 */
using UnityEngine;

public class Achievement : MonoBehaviour {
	public UILocalize titulo;
	public UILocalize description;
	public UISprite icon;
	public UISlicedSprite back;
	public int numero = 1;

	void Awake () {
		titulo.key = "AchivTitle" + numero;
		description.key = "AchivText" + numero;
		back.color = new Color(0.5f,0.1f,0.1f,1);
	}
	
	void OnEnable()
	{
		if(EncryptedPlayerPrefs.GetInt("Achiv" + numero, 0) > 0)
		{
			back.color = new Color(0.1f,0.5f,0.1f,1);
		}
	}

	public void Unlock()
	{
		if(EncryptedPlayerPrefs.GetInt("Achiv" + numero, 0) > 0)
		{
			back.color = new Color(0.1f,0.5f,0.1f,1);
		}
	}
}
