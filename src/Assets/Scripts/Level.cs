/*
 * One mission's data as the level manager reads it: its enemy count, start point and level object.
 */
using UnityEngine;

[System.Serializable]
public class Level {
	public bool Objective_Completed;
	public int No_of_Enemies;
	public Transform Player_Postion;
	public GameObject Level_Object;
}
