/*
 * Drives a lever that, while Alavanca is set, plays its pull animation, turns a statue about Z and
 * advances the step counter alavanca_virada held on the grade_porta component. Below 2, a pull
 * turns the statue past 90 degrees, adds one to the counter, aims the camera's pontoB at destino
 * and ends. At 3 and 5, values grade_porta sets when a gate finishes, a pull moves the counter
 * straight to 4 or 6 to start the next gate.
 */
using UnityEngine;

public class alavanca : MonoBehaviour {
    public bool Alavanca;
    public GameObject estatua;
    public GameObject Grade_porta;
    public float velocidade_rot;
    public GameObject maincamera;
    public GameObject destino;
    Vector3 rotacao;
     public Animator animacao;
    float tempo_som;
     
    void Start () 
    {
        animacao=GetComponentInChildren<Animator>();
    }
	
	void Update ()
    {
        if(Alavanca)
        {
            animacao.SetBool("puxar", true);
           // The angle rises 50 degrees per second, so from 0 it passes 90 after about 1.8
           // seconds.
           velocidade_rot=velocidade_rot+50*Time.deltaTime;
           rotacao=new Vector3(-90,180,velocidade_rot);
           estatua.transform.rotation=Quaternion.Euler(rotacao);
           // Only counter values 0 and 1 count as rotating pulls; the first two levers together bring the
           // counter to 2, which opens the first gate.
           if(Grade_porta.GetComponent<grade_porta>().alavanca_virada<2)
           {
                tempo_som+=1*Time.deltaTime;
                if(tempo_som>1)
                {
                   estatua.GetComponent<AudioSource>().Play();
                   tempo_som=0; 
                }     
                if (velocidade_rot>90)
                {
                    Grade_porta.GetComponent<grade_porta>().alavanca_virada+=1;
                    maincamera.GetComponent<camera>().pontoB=destino.gameObject;
                    // Clamping stores the finished angle; a later pull of this same lever passes
                    // the >90 test in its first frame.
                    velocidade_rot=90;
                    Alavanca=false;
                }
            }
            if(Grade_porta.GetComponent<grade_porta>().alavanca_virada==3)
            {
                maincamera.GetComponent<camera>().pontoB=destino.gameObject;
                Grade_porta.GetComponent<grade_porta>().alavanca_virada+=1;
                Alavanca=false;
            }
            if(Grade_porta.GetComponent<grade_porta>().alavanca_virada==5)
            {
                maincamera.GetComponent<camera>().pontoB=destino.gameObject;
                Grade_porta.GetComponent<grade_porta>().alavanca_virada+=1;
                Alavanca=false;
            }
        }
		
	}
}
