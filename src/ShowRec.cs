using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class ShowRec : MonoBehaviour {
	public UIText m_uiText;

	// Use this for initialization
	void Start () {
		if(!RecUtil.GetInstance().IsRec())
		{
			StartCoroutine(Logic());
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator Logic()
	{
		while(true)
		{
			// The text refreshes about 30 times a second, only if IsRec() was false at Start.
			yield return new WaitForSeconds(1/30.0f);
			m_uiText.text = "REC:"+RecUtil.GetInstance().frame.ToString();
		}
	}
}
