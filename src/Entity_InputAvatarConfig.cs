/*
 * Unity asset that groups per-task prompt rows into named sheets, each sheet with its own row
 * list.
 */
using UnityEngine;
using System.Collections.Generic;
 
public class Entity_InputAvatarConfig : ScriptableObject
{
	public List<Sheet> sheets = new List<Sheet>();
 
	[System.Serializable]
	public class Sheet
	{
		public string name = string.Empty;
		public List<Param> list = new List<Param>();
	}
 
	[System.Serializable]
	public class Param
	{
		/// <summary>
		/// Task numbers here are doubles, while InputAvatarConfig stores them as int.
		/// </summary>
		public double TaskNum;
    	public string VerbalPrompt1;
    	public string VerbalPrompt2;
    	public string PhysicalPrompt1;
    	public string PhysicalPrompt2;
    	public string Gratitude;
    	public string AutoCompletion;
	}
}
