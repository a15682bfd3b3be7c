/*
 * Moves a flying enemy back and forth between two waypoints. On reaching one, it stops steering
 * for 1.5 seconds and plays its idle animation facing a fixed direction, then plays its sound and
 * heads to the other point. Contact with the player object costs one life unless the player's
 * desativa_dano window is open, and the contact opens that window.
 */
using UnityEngine;
using UnityEngine.AI;

public class morcego : MonoBehaviour
{
    public GameObject destino;
    public GameObject ponto1;
    public GameObject ponto2;
    private NavMeshAgent nav;
    public float velocidade = 2.0f;

    public float tempo_anima;
    public Vector3 rotacao;
    public bool ativa_anima;
    public int angulo;

    public Animator animacao;

    // Start is called before the first frame update
    void Start()
    {
        nav = GetComponent<NavMeshAgent>();
        destino = ponto1;
        animacao = GetComponentInChildren<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
       if(!GameObject.Find("player").GetComponent<player>().pause && !GameObject.Find("Main Camera").GetComponent<camera>().ativa_lerp)
        {
            if(ativa_anima)
            {
                animacao.SetBool("idle", true);
                tempo_anima = tempo_anima + 1.0f * Time.deltaTime;
                // angulo is 1 at ponto1 and 2 at ponto2, giving a yaw of 180 or 360 degrees; 360
                // is the same heading as 0.
                rotacao = new Vector3(0.0f, 180.0f * angulo, 0.0f);
                this.gameObject.transform.rotation = Quaternion.Euler(rotacao);

                if(tempo_anima > 1.5f)
                {
                    animacao.SetBool("idle", false);
                    tempo_anima = 0.0f;
                    ativa_anima = false;
                    GetComponent<AudioSource>().Play();
                }
            }
            
            // This check comes after the block above, so movement resumes in the same frame the
            // pause ends.
            if(!ativa_anima)
            {
                
                transform.rotation = new Quaternion(0.0f,transform.rotation.y, 0.0f, transform.rotation.w);
                nav.speed = velocidade;
                nav.SetDestination(destino.transform.position);
            }
        }
        
    }

    public void OnTriggerEnter(Collider colisao)
    {
        string nome_colisao = colisao.gameObject.name;
        if(nome_colisao == "ponto1")
        {
            destino = ponto2;
            angulo = 1;
            ativa_anima = true;
        }

        if(nome_colisao == "ponto2")
        {
            destino = ponto1;
            angulo = 2;
            ativa_anima = true;
        }

        if(nome_colisao == "player" && !GameObject.Find("player").GetComponent<player>().desativa_dano)
        {
            GameObject.Find("player").GetComponent<player>().vida_atual = GameObject.Find("player").GetComponent<player>().vida_atual - 1;
            GameObject.Find("player").GetComponent<player>().desativa_dano = true;
        }
    }
}
