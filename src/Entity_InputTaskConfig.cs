/*
 * Unity asset of named sheets, each listing task rows with an instruction, its time, praise text
 * and a target object and action, numbers held as doubles.
 */
using UnityEngine;
using System.Collections.Generic;
 
public class Entity_InputTaskConfig : ScriptableObject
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
		public double TaskNum;
        public string Instruction;
        public double InstructTime;
        public string praise_noAvatar;
        public string TargetObj;
        public string TargetAct;
	}
}
