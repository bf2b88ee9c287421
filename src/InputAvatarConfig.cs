/*
 * Unity asset with one row per integer task number holding two verbal prompts, two physical
 * prompts, an auto-completion and a gratitude string.
 */
using UnityEngine;
using System.Collections.Generic;
 
public class InputAvatarConfig : ScriptableObject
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
    	public string AutoCompletion;
        public string Gratitude;
	}
}
