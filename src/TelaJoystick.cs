/*
 * An on-screen joystick: Start takes the knob image's starting screen position as its center, and
 * Click_start and Click_solta switch whether Update follows input. While following, the knob
 * tracks the first touch or the mouse and is held inside a box of maximo_x by maximo_y around the
 * center. Otherwise it drifts back toward the center. Each following frame turns the offset into
 * frame-scaled forces and points the direction image from the center to the knob.
 */
using UnityEngine;
using UnityEngine.UI;

public class TelaJoystick : MonoBehaviour{
	public bool movendo;
	public GameObject joy;
	public GameObject joy_dir;
	public Vector2 centro;
	public float forca_cima;
	public float forca_lado;
	public float ang_x;
	public float ang_y;
	public float ang_z;
	public float dist_centro;
	public float maximo_x = 100;
	public float maximo_y = 100;

	//angulo bae do z
	public float anguloBase = 90;

	// Use this for initialization
	void Start () {
		// centro is read before joy is assigned, so the rest position comes straight from the same
		// JoyImage lookup.
		centro = GameObject.Find ("JoyImage").GetComponent<RectTransform> ().position;
		joy = GameObject.Find ("JoyImage");
		joy_dir = GameObject.Find ("JoyDir");
	}
	// Update is called once per frame
	void Update () {
		dist_centro = Vector3.Distance (joy.transform.position, new Vector3 (centro.x, centro.y, joy.transform.position.z));

		dist_centro = dist_centro / 100;

		// The raw distance has been divided by 100, so 0.1 means 10 units; past that the knob is
		// put back on centro before any input below moves it again.
		if (dist_centro > 0.1) {
			joy.transform.position = centro;
		}

		if (movendo == true) {
			if (Input.touchCount > 0) {
				if (Input.GetTouch (0).position.x < Screen.width) {
					joy.GetComponent<RectTransform> ().position = Input.GetTouch (0).position;
				}
			} else {
				joy.GetComponent<RectTransform>().position = Input.mousePosition;
			}

			// Each axis is clamped on its own, so the limit is a rectangle. For example, with
			// center x 300 and maximo_x 100, a touch at 450 leaves the knob at 400.
			if (joy.GetComponent<RectTransform> ().position.x > centro.x+maximo_x) {
				joy.GetComponent<RectTransform>().position = new Vector2(centro.x+maximo_x,joy.GetComponent<RectTransform> ().position.y);
			}
			if (joy.GetComponent<RectTransform> ().position.x < centro.x-maximo_x) {
				joy.GetComponent<RectTransform>().position = new Vector2(centro.x-maximo_x,joy.GetComponent<RectTransform> ().position.y);
			}
			if (joy.GetComponent<RectTransform> ().position.y > centro.y + maximo_y) {
				joy.GetComponent<RectTransform>().position = new Vector2(joy.GetComponent<RectTransform> ().position.x, centro.y + maximo_y);
			}
			if (joy.GetComponent<RectTransform> ().position.y < centro.y-maximo_y) {
				joy.GetComponent<RectTransform>().position = new Vector2(joy.GetComponent<RectTransform> ().position.x,centro.y-maximo_y);
			}
		} 
		if (movendo == false) {
			// Each axis steps 900 per second toward centro with no stop at it, so a step can pass
			// centro.
			if (joy.GetComponent<RectTransform> ().position.y > centro.y) {
				joy.GetComponent<RectTransform>().position += new Vector3(0, -900f, 0) * Time.deltaTime;
			}
			if (joy.GetComponent<RectTransform> ().position.y < centro.y) {
				joy.GetComponent<RectTransform>().position += new Vector3(0, 900f, 0) * Time.deltaTime;
			}
			if (joy.GetComponent<RectTransform> ().position.x > centro.x) {
				joy.GetComponent<RectTransform>().position += new Vector3(-900f, 0, 0) * Time.deltaTime;
			}
			if (joy.GetComponent<RectTransform> ().position.x < centro.x) {
				joy.GetComponent<RectTransform>().position += new Vector3(900f, 0, 0) * Time.deltaTime;
			}
		}
			
		if (movendo == true) {
			// A knob 50 above center with maximo_y 100 gives 0.5 times deltaTime.
			forca_cima = ((joy.GetComponent<RectTransform> ().position.y - centro.y) / maximo_y) * Time.deltaTime;
			forca_lado = ((joy.GetComponent<RectTransform> ().position.x - centro.x) / maximo_x) * Time.deltaTime;

				Vector3 diff = joy.transform.position - new Vector3(centro.x,centro.y,joy.transform.position.z);
				if (diff != Vector3.zero)
				{
					float rot_z = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
					Quaternion rot = Quaternion.AngleAxis(rot_z, Vector3.forward);
					joy_dir.transform.rotation = rot;
				}

				ang_x = joy_dir.transform.eulerAngles.x;
				ang_y = joy_dir.transform.eulerAngles.y;
				// The indicator's z angle runs from 0 to 360, so with anguloBase 90 this gives 90
				// to 450. Pointing straight up gives 360.
				ang_z = anguloBase+360 - joy_dir.transform.eulerAngles.z;	
		}
	}

	public void Click_start () {
		movendo = true;
	}
	public void Click_solta () {
		movendo = false;
	}	
}
