/*
 * Unity asset listing per-task rows: instruction text, a float instruction time, praise text, and
 * the target object and action.
 */
using UnityEngine;
using System.Collections.Generic;
 
public class InputTaskConfig : ScriptableObject
{
	public List<Param> param = new List<Param>();
 
	[System.Serializable]
	public class Param
	{
		public int TaskNum;
        public string Instruction;
        public float InstructTime;
        public string praise_noAvatar;
        public string TargetObj;
        public string TargetAct;
	}
}
