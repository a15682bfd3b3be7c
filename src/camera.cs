/*
 * Keeps segue_player on the player each frame and, while ativa_lerp is set, pans this camera from
 * pontoA to pontoB, waits two seconds and pans back. Trigger touches with objects named "pontoB"
 * and "pontoA" switch the direction, and reaching pontoA ends the pan. grade_porta turns
 * ativa_lerp on and reads destinoB to learn the camera has arrived; the lever script retargets
 * pontoB.
 */
using UnityEngine;

public class camera : MonoBehaviour
{
    public GameObject segue_player;
    public GameObject player;
    public GameObject pontoA,pontoB;
    public float velo_destino;
    public float espera;
    public bool destinoB;
    public bool ativa_lerp;
    void Start()
    {
        ativa_lerp=false;
        destinoB=true;
    }

    void Update()
    {
        segue_player.transform.position=new Vector3(player.transform.position.x,player.transform.position.y,player.transform.position.z);

        if(ativa_lerp)
        {
            if(destinoB)
            {
                // At 0.5 per second the blend factor reaches 1 after 2 seconds; Vector3.Lerp
                // clamps it there, so the camera rests on pontoB if no trigger fires.
                velo_destino+=0.5f*Time.deltaTime;
                gameObject.transform.position=Vector3.Lerp(pontoA.transform.position,pontoB.transform.position, velo_destino);
            }
            if(!destinoB)
            {
                espera+=1*Time.deltaTime;
                if(espera>2)
                {
                    velo_destino+=0.5f*Time.deltaTime;
                    gameObject.transform.position=Vector3.Lerp(pontoB.transform.position,pontoA.transform.position, velo_destino);
                }
            }
        }
    }


    public void OnTriggerEnter(Collider colisao)
    {
        GameObject objeto=colisao.gameObject;
        string nome=objeto.name;

        if(nome=="pontoB")
        {
            // Clearing destinoB starts the return leg, and zeroing velo_destino makes it begin at
            // pontoB.
            destinoB=false;
            velo_destino=0;
        }
        if(nome=="pontoA")
        {
           destinoB=true;
            velo_destino=0;
            espera=0;
            ativa_lerp=false;
        }

    }
}
