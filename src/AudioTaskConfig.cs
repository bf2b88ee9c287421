/*
 * Unity asset holding one row per integer task number, with a sound string and a praise string.
 */
using UnityEngine;
using System.Collections.Generic;
 
public class AudioTaskConfig : ScriptableObject
{
	public List<Param> param = new List<Param>();
 
	[System.Serializable]
	public class Param
	{
		public int TaskNum;
        public string Sound;
        public string praise_noAvatar;
		
	}
}
