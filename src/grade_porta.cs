/*
 * Opens gates in steps of the counter alavanca_virada, which lever scripts raise. At 2, 4 and 6 it
 * starts the main camera's pan every frame; once the camera reports arrival at pontoB (destinoB
 * false), it lowers gate 0, gate 1, or gates 2 and 3 together, with particles and a repeating
 * sound. When a gate is low enough it moves the counter to 3, 5 or 7, and the levers answer 3 and
 * 5 by moving it to 4 and 6. 7 matches no branch, so the sequence stops there.
 */
using UnityEngine;

public class grade_porta : MonoBehaviour
{
    public int alavanca_virada;
    float velo_abrir_grade;
    float tempo_som;
    public GameObject particula0,particula1,particula2,particula3;
    public GameObject grade_porta0,grade_porta1,grade_porta2,grade_porta3;

    void Start()
    {
        
    }

    void Update()
    {
        if(alavanca_virada==2)
        {
            // Set every frame at this step; once the counter moves on, the camera can finish its
            // return pan and clear the flag.
            GameObject.Find("Main Camera").GetComponent<camera>().ativa_lerp=true;

            if(GameObject.Find("Main Camera").GetComponent<camera>().destinoB==false)
            {
               // velo_abrir_grade rises 0.1 per second and is subtracted from Y once per frame;
               // after 1 second each frame drops the gate 0.1, about 6 units per second at 60 fps.
               velo_abrir_grade+=0.1f*Time.deltaTime;
               particula0.SetActive(true);

                tempo_som+=1*Time.deltaTime;
               if(tempo_som>1)
                {
                   grade_porta0.GetComponent<AudioSource>().Play();
                   tempo_som=0; 
                }
               

               grade_porta0.transform.position=new Vector3(grade_porta0.transform.position.x,grade_porta0.transform.position.y-velo_abrir_grade,grade_porta0.transform.position.z);
               if(grade_porta0.transform.position.y<=-3.8f)
               {
                   particula0.SetActive(false);
                   // Resetting the step makes the next gate also start from rest.
                   velo_abrir_grade=0;
                   alavanca_virada=3;
               }    
            }
        }

        if(alavanca_virada==4)
        {
            GameObject.Find("Main Camera").GetComponent<camera>().ativa_lerp=true;

            if(GameObject.Find("Main Camera").GetComponent<camera>().destinoB==false)
            {
                particula1.SetActive(true);
                tempo_som+=1*Time.deltaTime;
                // The sound repeats every 1.5 seconds here, against 1 second for gate 0.
                if(tempo_som>1.5f)
                {
                   grade_porta1.GetComponent<AudioSource>().Play();
                   tempo_som=0; 
                }
               velo_abrir_grade+=0.1f*Time.deltaTime;
               grade_porta1.transform.position=new Vector3(grade_porta1.transform.position.x,grade_porta1.transform.position.y-velo_abrir_grade,grade_porta1.transform.position.z);
               if(grade_porta1.transform.position.y<=-3.8f)
               {
                   particula1.SetActive(false);
                   velo_abrir_grade=0;
                   alavanca_virada=5;
               }    
            }
        }

        if(alavanca_virada==6)
        {
            GameObject.Find("Main Camera").GetComponent<camera>().ativa_lerp=true;

            if(GameObject.Find("Main Camera").GetComponent<camera>().destinoB==false)
            {
                particula2.SetActive(true);
                particula3.SetActive(true);
                tempo_som+=1*Time.deltaTime;
                if(tempo_som>1.5f)
                {
                   // Only grade_porta3 plays the sound for this pair.
                   grade_porta3.GetComponent<AudioSource>().Play();
                   tempo_som=0; 
                }
               velo_abrir_grade+=0.1f*Time.deltaTime;
               grade_porta2.transform.position=new Vector3(grade_porta2.transform.position.x,grade_porta2.transform.position.y-velo_abrir_grade,grade_porta2.transform.position.z);

               grade_porta3.transform.position=new Vector3(grade_porta3.transform.position.x,grade_porta3.transform.position.y-velo_abrir_grade,grade_porta3.transform.position.z);

               // Only grade_porta3's height ends this step, at Y -1 instead of the -3.8 used for
               // the single gates.
               if(grade_porta3.transform.position.y<=-1)
               {
                   particula2.SetActive(false);
                   particula3.SetActive(false);
                   velo_abrir_grade=0;
                   alavanca_virada=7;
               }    
            }
        }
    }
}
