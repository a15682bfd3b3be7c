/*
 * Runs a lion's fireball cycle, frozen while the player is paused or the camera is panning. While
 * bola_viva is false the ball flies forward, speeding up; once it is limite_distancia from the
 * mouth, or the player blocks it, the ball and its fire shrink to nothing. bola_viva then turns
 * true, holding the ball at the mouth while both grow back until the fire reaches scale 0.6, when
 * the ball is fired again at speed 1. tamanho_bola drives both shrinking and growing and returns
 * to 0 at the end of each phase.
 */
using UnityEngine;

public class leao : MonoBehaviour
{
    public float distancia_boca;
    public float tamanho_bola;
    public float velocidade_tiro = 1;
    public float limite_distancia = 5;
    public bool bola_viva;
    public bool  defendeu;
    public bool ativa_tamanho;
    public GameObject boca,fogo,bola_fogo;

    void Start()
    {
    
    }

    void Update()
    {
        if(!GameObject.Find("player").GetComponent<player>().pause && !GameObject.Find("Main Camera").GetComponent<camera>().ativa_lerp)
        {
            // This distance alone triggers the shrink, 5 units by default.
            distancia_boca=Vector3.Distance(boca.transform.position,bola_fogo.transform.position);

            if(bola_viva==false)
            {
                // Shot speed grows 1 per second and moves the ball along local Z at that many units
                // per second, so the ball accelerates.
                velocidade_tiro = velocidade_tiro+ 1*Time.deltaTime;
                bola_fogo.transform.localPosition=new Vector3(bola_fogo.transform.localPosition.x,bola_fogo.transform.localPosition.y,bola_fogo.transform.localPosition.z+velocidade_tiro*Time.deltaTime);
            }

            if(ativa_tamanho)
            {
                // The per-frame scale change grows with time: after 2 seconds 0.2 comes off or
                // goes on each axis every frame.
                tamanho_bola+=0.1f*Time.deltaTime;
            }

            // The ball keeps flying while it shrinks, since bola_viva stays false until the fire's
            // scale reaches 0.
            if(distancia_boca>=limite_distancia)
            {
                ativa_tamanho=true;
                bola_fogo.transform.localScale=new Vector3(bola_fogo.transform.localScale.x-tamanho_bola,bola_fogo.transform.localScale.y-tamanho_bola,bola_fogo.transform.localScale.z-tamanho_bola);

                fogo.transform.localScale=new Vector3(fogo.transform.localScale.x-tamanho_bola,fogo.transform.localScale.y-tamanho_bola,fogo.transform.localScale.z-tamanho_bola);

                // Only the fire's X scale ends the shrink; both objects are then set to exactly 0
                // so the regrowth starts clean.
                if(fogo.transform.localScale.x<=0)
                {
                    bola_fogo.transform.localScale=new Vector3(0,0,0);
                    fogo.transform.localScale=new Vector3(0,0,0);
                    ativa_tamanho=false;
                    tamanho_bola=0;
                    bola_viva=true;
                }
            }

            if(bola_viva==true)
            {
                // Held at the mouth every frame, so the distance is near 0 and the shrink branch
                // does not run during regrowth.
                bola_fogo.transform.position=new Vector3(boca.transform.position.x,boca.transform.position.y,boca.transform.position.z);
                    ativa_tamanho=true;
                    bola_fogo.transform.localScale=new Vector3(bola_fogo.transform.localScale.x+tamanho_bola,bola_fogo.transform.localScale.y+tamanho_bola,bola_fogo.transform.localScale.z+tamanho_bola);

                    fogo.transform.localScale=new Vector3(fogo.transform.localScale.x+tamanho_bola,fogo.transform.localScale.y+tamanho_bola,fogo.transform.localScale.z+tamanho_bola);
                
                    if(fogo.transform.localScale.x>=0.6f)
                    {
                        // Only the ball gets a fixed final scale; the fire keeps the value it
                        // reached, 0.6 or a little above.
                        bola_fogo.transform.localScale=new Vector3(0.6f,0.6f
                            ,1.5f);
                        ativa_tamanho=false;
                        velocidade_tiro=1;
                        tamanho_bola=0;
                        bola_viva=false;
                    }
            }

            // If the ball is also past the distance limit, this and the branch above both subtract
            // in one frame, shrinking it twice as fast.
            if(defendeu==true)
            {
                ativa_tamanho=true;
                bola_fogo.transform.localScale=new Vector3(bola_fogo.transform.localScale.x-tamanho_bola,bola_fogo.transform.localScale.y-tamanho_bola,bola_fogo.transform.localScale.z-tamanho_bola);

                fogo.transform.localScale=new Vector3(fogo.transform.localScale.x-tamanho_bola,fogo.transform.localScale.y-tamanho_bola,fogo.transform.localScale.z-tamanho_bola);

                if(fogo.transform.localScale.x<=0)
                {
                    bola_fogo.transform.localScale=new Vector3(0,0,0);
                    fogo.transform.localScale=new Vector3(0,0,0);
                    ativa_tamanho=false;
                    tamanho_bola=0;
                    bola_viva=true;
                    defendeu=false;
                }
            }
        }
    }
     public void OnTriggerEnter(Collider colisao)
        {
            GameObject objeto=colisao.gameObject;
            string nome=objeto.name;

            // A block counts only while the player's ativa_defesa is set; the flag is cleared when
            // the shrink completes.
            if(nome=="player"&&GameObject.Find("player").GetComponent<player>().ativa_defesa)
            {
                defendeu=true;
            }
        }
}
