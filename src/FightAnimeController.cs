/*
 * Writes a winstate integer to every Animator in legions. On enable it reapplies any nonzero
 * stored value.
 */
using UnityEngine;
public class FightAnimeController : MonoBehaviour
{
	public int winstate = 0;
	public Animator[] legions;

	void OnEnable() 
	{
		if (winstate != 0)
		{
			Set(winstate);
		}
	}

	public void Set(int state)
	{
		winstate = state;
		for (int i=0; i<legions.Length; i++)
		{
			legions[i].SetInteger("winstate",state);
		}
	}
}
