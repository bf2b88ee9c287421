/*
 * Same row layout as InputTaskConfig, but the task number and instruction time are held as
 * doubles.
 */
using UnityEngine;
using System.Collections.Generic;
 
public class InputTaskConfig_eng : ScriptableObject
{
	public List<Param> param = new List<Param>();
 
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
