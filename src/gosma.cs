/*
 * Runs a slime enemy as a per-frame state machine. It crawls a loop of five waypoints, chases and
 * hits a nearby player, and on touching an object tagged gradil shrinks away, is moved to the
 * renascer point and regrows there. Each unpaused frame first calls spawn_gosma, which leapfrogs
 * the two trail objects gosma1 and gosma2 to just below the slime at an interval set by
 * delay_gosma. The states choose that interval, so the trail is dropped faster while chasing.
 */
using UnityEngine;
using UnityEngine.AI;

public class gosma : MonoBehaviour
{
    public enum Estado_gosma {rastejando, perseguindo, renascendo, morrendo, atacando, origem };
    public Estado_gosma Estado_atual;

    private NavMeshAgent nav;
    public float velocidade_normal = 1.0f;
    public float velocidade_persegue = 1.5f;

    public float distancia_player;

    public float tamanho;
    public float tempo_renasce;

    public bool ativa_morte;
    public bool ativa_renasce;

    /// <summary>
    /// Seconds between trail moves. rastejando and origem set 0.5 and perseguindo sets 0.3, so
    /// while chasing each blob is moved about every 0.6 seconds instead of every 1.0.
    /// </summary>
    public float delay_gosma = 0.5f;
    public float tempo_gosma1;
    public float tempo_gosma2;

    /// <summary>
    /// morre_gosma1 and morre_gosma2 pick which phase of the trail cycle runs, and ativa_gosma1 and
    /// ativa_gosma2 request that a blob be placed. If neither morre flag starts true, the cycle
    /// never begins.
    /// </summary>
    public bool ativa_gosma1;
    public bool morre_gosma1;
    public bool ativa_gosma2;
    public bool morre_gosma2;

    public GameObject gosma1;
    public GameObject gosma2;

    public GameObject destino;
    public GameObject destino_old;

    public GameObject ponto1;
    public GameObject ponto2;
    public GameObject ponto3;
    public GameObject ponto4;
    public GameObject ponto5;
    public GameObject renascer;

    public float tempo_anima;
    public Animator animacao;

    // Start is called before the first frame update
    void Start()
    {
        nav = GetComponent<NavMeshAgent>();
        Estado_atual = Estado_gosma.rastejando;
        destino = ponto1;
        destino_old = destino;
        animacao = GetComponentInChildren<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // spawn_gosma is called inside this check, so the trail timers also stop while paused or
        // lerping.
        if(!GameObject.Find("player").GetComponent<player>().pause && !GameObject.Find("Main Camera").GetComponent<camera>().ativa_lerp)
        {
            spawn_gosma();
            distancia_player = Vector3.Distance(gameObject.transform.position, GameObject.Find("player").transform.position);
            if(ativa_morte)
            {
                // Starting from 0, tamanho grows by 0.2 per second, and morrendo subtracts it from
                // the scale every frame. The shrink therefore speeds up as it goes and its length
                // depends on frame rate: at 60 frames per second it takes about 0.4 seconds.
                tamanho = tamanho + 0.2f * Time.deltaTime;
            }

            if(ativa_renasce)
            {
                // renascendo zeroes tamanho each frame, so this step adds 0.5 * deltaTime per
                // axis, giving about two seconds of regrowth from 0 to 1.
                tamanho = tamanho - 0.5f * Time.deltaTime;
                this.gameObject.transform.localScale = new Vector3(this.gameObject.transform.localScale.x - tamanho, this.gameObject.transform.localScale.y - tamanho, this.gameObject.transform.localScale.z - tamanho);

            }
            switch(Estado_atual)
            {
                case Estado_gosma.rastejando:
                    transform.rotation = new Quaternion(0.0f,transform.rotation.y, 0.0f, transform.rotation.w);
                    nav.speed = velocidade_normal;
                    delay_gosma = 0.5f;
                    nav.SetDestination(destino.transform.position);

                    // The chase starts at 3 units and ends at 5 or more; the gap avoids flipping
                    // near one boundary. A player in its desativa_dano window is not chased.
                    if(distancia_player <= 3.0f && !GameObject.Find("player").GetComponent<player>().desativa_dano)
                    {
                        Estado_atual = Estado_gosma.perseguindo;
                    }
                    break;
                case Estado_gosma.perseguindo:
                    animacao.SetBool("correndo", true);
                    transform.rotation = new Quaternion(0.0f,transform.rotation.y, 0.0f, transform.rotation.w);
                    nav.speed = velocidade_persegue;
                    delay_gosma = 0.3f;
                    nav.SetDestination(GameObject.Find("player").transform.position);

                    if(distancia_player >= 5.0f)
                    {
                        Estado_atual = Estado_gosma.rastejando;
                        animacao.SetBool("correndo", false);
                    }

                    // At 0.5 units or less the slime stops and attacks.
                    if(distancia_player <= 0.5f)
                    {
                        animacao.SetBool("correndo", false);
                        animacao.SetBool("atacando", true);
                        Estado_atual = Estado_gosma.atacando;
                    }
                    break;
                case Estado_gosma.atacando:
                    tempo_anima = tempo_anima + 1.0f * Time.deltaTime;
                    nav.speed = 0.0f;

                    // After 0.3 seconds the player loses one vida_atual unless desativa_dano is
                    // set; unlike Verme, defence is not checked. origem then returns the slime to
                    // crawling.
                    if(tempo_anima > 0.3f)
                    {
                        
                        if(!GameObject.Find("player").GetComponent<player>().desativa_dano)
                        {
                            GameObject.Find("player").GetComponent<player>().vida_atual = GameObject.Find("player").GetComponent<player>().vida_atual - 1;
                            GameObject.Find("player").GetComponent<player>().desativa_dano = true;
                        }
                        
                        tempo_anima = 0.0f;
                        Estado_atual= Estado_gosma.origem;
                    }
                    break;
                // The slime arrives here already moved to renascer at zero scale. After three
                // seconds, ativa_renasce starts the regrowth at the top of Update, and reaching
                // scale 1 ends it.
                case Estado_gosma.renascendo:
                    ativa_morte = false;
                    animacao.SetBool("morrendo", false);
                    tamanho = 0.0f;
                    tempo_renasce = tempo_renasce + 1.0f * Time.deltaTime;
                
                    if(tempo_renasce >= 3.0f)
                    {
                        ativa_renasce = true;
                    }

                    if(this.gameObject.transform.localScale.x >= 1.0f)
                    {
                        this.gameObject.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
                        ativa_renasce = false;
                        tempo_renasce = 0.0f;
                        tamanho = 0.0f;
                    
                        Estado_atual = Estado_gosma.rastejando;
                    }
                    break;
                case Estado_gosma.morrendo:
                    
                    animacao.SetBool("morrendo", true);

                    this.gameObject.transform.localScale = new Vector3(this.gameObject.transform.localScale.x - tamanho, this.gameObject.transform.localScale.y - tamanho, this.gameObject.transform.localScale.z - tamanho);

                    // Moving to renascer while at zero scale makes the slime reappear there
                    // instead of where it died.
                    if(this.gameObject.transform.localScale.x <= 0.0f)
                    {
                        this.gameObject.transform.localScale = new Vector3(0.0f,0.0f,0.0f);
                        this.gameObject.transform.position = renascer.transform.position;
                        Estado_atual = Estado_gosma.renascendo;
                    }                  


                    break;
                // A single-frame state that clears the animations and resets speed and delay. The
                // next frame's rastejando replaces the destino_old target with destino.
                case Estado_gosma.origem:
                    animacao.SetBool("correndo", false);
                    animacao.SetBool("atacando", false);
                    transform.rotation = new Quaternion(0.0f,transform.rotation.y, 0.0f, transform.rotation.w);
                    nav.speed = velocidade_normal;
                    delay_gosma = 0.5f;
                    nav.SetDestination(destino_old.transform.position);
                    Estado_atual = Estado_gosma.rastejando;
                    break;
                default:
                    break;
            }
        }
        
    }

    public void OnTriggerEnter(Collider colisao)
    {
        string nome_colisao = colisao.gameObject.name;
        string tag_colisao = colisao.gameObject.tag;

        // Waypoints are matched by name and form a loop from ponto1 through ponto5 and back to
        // ponto1. destino_old records the one just reached.
        if(nome_colisao == "ponto1")
        {
            destino = ponto2;
            destino_old = ponto1;
        }

        if(nome_colisao == "ponto2")
        {
            destino = ponto3;
            destino_old = ponto2;
        }

        if(nome_colisao == "ponto3")
        {
            destino = ponto4;
            destino_old = ponto3;
        }

        if(nome_colisao == "ponto4")
        {
            destino = ponto5;
            destino_old = ponto4;
        }

        if(nome_colisao == "ponto5")
        {
            destino = ponto1;
            destino_old = ponto5;
        }

        // Any object tagged gradil starts the death, with no state check.
        if(tag_colisao == "gradil")
        {
            nav.speed = 0.0f;
            ativa_morte = true;
            Estado_atual = Estado_gosma.morrendo;
        }
    }

    /// <summary>
    /// In the morre_gosma2 phase, a pending ativa_gosma1 moves gosma1 half a unit below the slime;
    /// otherwise tempo_gosma1 counts up to delay_gosma, then the phase flips and gosma2 is
    /// requested. Because the morre_gosma1 block runs later in the same call, gosma2 is placed in
    /// that same frame. gosma1, requested in the later block, is placed on the next frame.
    /// </summary>
    public void spawn_gosma()
    {
        if(morre_gosma2)
        {
            if(ativa_gosma1)
            {
                gosma1.transform.position = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y - 0.5f, this.gameObject.transform.position.z);
                ativa_gosma1 = false;
            }
            else
            {
            
                tempo_gosma1 = tempo_gosma1 + 1.0f * Time.deltaTime;
                if(tempo_gosma1 >= delay_gosma)
                {
                    ativa_gosma2 = true;
                    tempo_gosma1 = 0.0f;
                    morre_gosma2 = false;
                    morre_gosma1 = true;
                }
            }
        }

        if(morre_gosma1)
        {
            if(ativa_gosma2)
            {
                gosma2.transform.position = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y - 0.5f, this.gameObject.transform.position.z);
                ativa_gosma2 = false;
            }

            else
            {
            
                tempo_gosma2 = tempo_gosma2 + 1.0f * Time.deltaTime;
                if(tempo_gosma2 >= delay_gosma)
                {
                    ativa_gosma1 = true;
                    tempo_gosma2 = 0.0f;
                    morre_gosma1 = false;
                    morre_gosma2 = true;
                }
            }
        }
        
    }
}
