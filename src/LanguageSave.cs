/*
 * Serializable holder for the chosen language, stored as an integer.
 */
using UnityEngine;
[System.Serializable]
public class LanguageSave{
	public int Language;
	public LanguageSave(){
	}
}
