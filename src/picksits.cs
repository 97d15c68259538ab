/*
 * Seats the first-person character when this seat's button is clicked. The parent's name minus
 * "row" and this object's name minus "sit" pick a target under SitPositions; for example, parent
 * "row3" and seat "sit7" give "Sit 3" and "sitPosition 7". The character is moved there, the
 * Person model under the grandparent tweens to this seat over one second, and MASK snaps to it.
 */
using UnityEngine;
using UnityEngine.UI;

public class picksits : MonoBehaviour {

	public GameObject pcFirstCharacter;
	
	void Start () {
		
		GetComponent<Button>().onClick.AddListener(setSit);
	}
	
	void Update () {
		
	}
	
	public void setSit()
	{
		pcFirstCharacter.SetActive (true);
		
		GameObject temp_goSitPos = GameObject.Find("SitPositions");
		
		string temp_currentColumn = transform.parent.name.Replace("row", string.Empty);
		Vector3 temp_curSitPosition = temp_goSitPos.transform.FindChild("Sit "+temp_currentColumn).FindChild("sitPosition "+ this.gameObject.name.Replace("sit", string.Empty)).position;
		pcFirstCharacter.transform.position =  temp_curSitPosition;

		InputController.mainInputController.LookMuBu();

		Transform picmask = transform.parent.parent.FindChild("MASK");
		GameObject pcPerson = transform.parent.parent.FindChild("Person").gameObject;
		
		iTween.MoveTo (pcPerson, transform.position, 1f);
		iTween.RotateTo (pcPerson, transform.eulerAngles, 1f);

		picmask.position = transform.position;
		picmask.rotation = transform.rotation;
		
	}
	
	private void setBack()
	{
		pcFirstCharacter.SetActive (false);
	}
}
