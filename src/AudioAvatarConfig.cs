/*
 * Unity asset holding one row per integer task number, each with two verbal prompts, two physical
 * prompts, a gratitude string and an auto-completion string.
 */
using UnityEngine;
using System.Collections.Generic;
 
public class AudioAvatarConfig : ScriptableObject
{
	public List<Param> param = new List<Param>();
 
	[System.Serializable]
	public class Param
	{
		public int TaskNum;
    	public string VerbalPrompt1;
    	public string VerbalPrompt2;
    	public string PhysicalPrompt1;
    	public string PhysicalPrompt2;
    	public string Gratitude;
    	public string AutoCompletion;
	}
}
