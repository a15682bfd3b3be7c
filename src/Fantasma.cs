/*
 * Drives a ghost enemy as a per-frame state machine on a NavMeshAgent. It patrols four waypoints,
 * chases the player when close and strikes after a wind-up. When a torch-tagged trigger touches
 * it, it shrinks away and regrows at the last waypoint it reached. Update does all the moving and
 * timing and is frozen while the player is paused or the camera's ativa_lerp is set;
 * OnTriggerEnter only advances the patrol target and starts the death. Estado_atual, tempo_som,
 * tempo_anima and tamanho are shared by all states and carry over between them.
 */
using UnityEngine;
using UnityEngine.AI;


public class Fantasma : MonoBehaviour
{
    /// <summary>
    /// flutuando patrols, perseguindo chases, atacando winds up a hit, origem lasts one frame to
    /// reset flags, morrendo shrinks to nothing and renascendo regrows at destino_old.
    /// </summary>
    public enum Estado_fantasma
    {
        perseguindo, flutuando, atacando, morrendo, renascendo, origem
    }
    public float velo_atual;
   
    public float velocidade_passiva = 1;
    public float velocidade_agressiva = 2;
    /// <summary>
    /// Per-frame scale step: it grows while ativa_morte is set and goes negative while
    /// ativa_renasce is set, so subtracting it from localScale shrinks the ghost in the first case
    /// and enlarges it in the second.
    /// </summary>
    public float tamanho;
    public bool ativa_morte;
    /// <summary>
    /// True from the frame a hit lands until origem clears it; while set, OnTriggerEnter ignores
    /// torch contact.
    /// </summary>
    public bool ativa_ataque;
    public float tempo_renasce;
    public float tempo_anima;
    /// <summary>
    /// Set after three seconds in renascendo; it makes tamanho negative so the scale grows back.
    /// </summary>
    public bool ativa_renasce;
    public GameObject ponto1;
    public GameObject ponto2;
    public GameObject ponto3;
    public GameObject ponto4;
    /// <summary>
    /// destino is the waypoint being patrolled towards; destino_old is the last one touched, used
    /// as the respawn spot and as origem's target.
    /// </summary>
    public GameObject destino;
    public GameObject destino_old;
    public float distancia_player;
    
 

    [Header("Som idle")]
    public AudioClip idle;
    [Header("Som ataque")]
    public AudioClip som_ataque;
    [Header("Som morrendo")]
    public AudioClip som_morre;
    [Header("Controla o som")]
    public AudioSource gerenciar_som;
    /// <summary>
    /// One timer for every state's sound loop; it is not reset on state changes, so the first clip
    /// after a switch can play early.
    /// </summary>
    public float tempo_som;


    // Guarda a animacao 
    public Animator animacao;

    
    private NavMeshAgent nav;

    public Estado_fantasma Estado_atual;

    

    // Start is called before the first frame update
    void Start()
    {
        gerenciar_som = GetComponent<AudioSource>();
        nav = GetComponent<NavMeshAgent>();
        Estado_atual = Estado_fantasma.flutuando;
        animacao = GetComponentInChildren<Animator>();





        // Both start at ponto1, so a ghost killed before touching any waypoint respawns at ponto1.
        destino = ponto1;
        destino_old = destino;
    }

    // Update is called once per frame
    void Update()
    {
        // Finds the player and camera by name each frame; when either gate is active nothing below
        // runs, so all timers and movement pause with it.
        if (!GameObject.Find("player").GetComponent<player>().pause && !GameObject.Find("Main Camera").GetComponent<camera>().ativa_lerp)
        {
            distancia_player = Vector3.Distance(gameObject.transform.position, GameObject.Find("player").transform.position);
            if(ativa_morte)
            {
                // tamanho keeps growing for as long as morrendo lasts, which makes the shrink in
                // morrendo speed up.
                tamanho = tamanho + 0.5f * Time.deltaTime;
            }
            if(ativa_renasce)
            {
                // renascendo zeroes tamanho each frame, so here it is -0.5*deltaTime and the scale
                // gains half a unit per second: from 0 to 1 takes about two seconds.
                tamanho = tamanho - 0.5f * Time.deltaTime;
                gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x - tamanho, gameObject.transform.localScale.y - tamanho, gameObject.transform.localScale.z - tamanho);

            }
            switch (Estado_atual)
            {
                case Estado_fantasma.flutuando:
                    {
                        tempo_som =  tempo_som + 1 * Time.deltaTime;
                        if(tempo_som > 1.5f)
                        {
                            gerenciar_som.clip = idle;
                            gerenciar_som.Play();
                            tempo_som = 0;
                        }
                        // Keeps only the y and w components of the rotation, removing any tilt so
                        // the ghost turns only about the vertical axis.
                        transform.rotation = new Quaternion(0, transform.rotation.y, 0, transform.rotation.w);
                        nav.speed = velocidade_passiva;
                        nav.SetDestination(destino.transform.position);
                        // A chase starts at 3 units but ends only at 4 or more, so a player
                        // between 3 and 4 does not make the state flip every frame; no chase
                        // begins while the player's desativa_dano is set.
                        if (distancia_player <=3 && !GameObject.Find("player").GetComponent<player>().desativa_dano)
                        {
                            Estado_atual = Estado_fantasma.perseguindo;
                        }
                        break;
                    }

                case Estado_fantasma.perseguindo:
                    {
                        tempo_som = tempo_som + 1 * Time.deltaTime;
                        if (tempo_som > 1.5f)
                        {
                            gerenciar_som.clip = idle;
                            gerenciar_som.Play();
                            tempo_som = 0;
                        }
                        animacao.SetBool("perseguindo", true);
                        transform.rotation = new Quaternion(0, transform.rotation.y, 0, transform.rotation.w);
                        nav.speed = velocidade_agressiva;
                        nav.SetDestination(GameObject.Find("player").transform.position);
                        if (distancia_player >= 4)
                        {
                            Estado_atual = Estado_fantasma.flutuando;
                            animacao.SetBool("perseguindo",false);
                        }

                        if (distancia_player <=1)
                        {
                            animacao.SetBool("perseguindo", false);
                            animacao.SetBool("atacando", true);
                            Estado_atual = Estado_fantasma.atacando;

                        }

                        break;
                    }

                case Estado_fantasma.atacando:
                    {
                        tempo_som = tempo_som + 1 * Time.deltaTime;
                        if (tempo_som > 1.5f)
                        {
                            gerenciar_som.clip = som_ataque;
                            gerenciar_som.Play();
                            tempo_som = 0;
                        }
                        // tempo_anima times a two-second wind-up with the agent stopped; the
                        // player loses a point only if desativa_dano is still false when it ends,
                        // and that flag is then set. The ghost goes to origem either way.
                        tempo_anima = tempo_anima + 1 * Time.deltaTime;
                        nav.speed = 0;
                        if(tempo_anima >2)
                        {
                            ativa_ataque = true;
                            if (!GameObject.Find("player").GetComponent<player>().desativa_dano)
                            {
                                GameObject.Find("player").GetComponent<player>().vida_atual = GameObject.Find("player").GetComponent<player>().vida_atual - 1;
                                GameObject.Find("player").GetComponent<player>().desativa_dano = true;
                            }
                                tempo_anima = 0;
                            Estado_atual = Estado_fantasma.origem;
                        }
                    
                        
                       

                        break;
                    }

                // Runs for a single frame: it clears ativa_ataque, points the agent at destino_old
                // and drops the animation flags, then hands over to flutuando, which targets
                // destino again on the next frame.
                case Estado_fantasma.origem:
                    {
                        ativa_ataque = false;
                        transform.rotation = new Quaternion(0, transform.rotation.y, 0, transform.rotation.w);
                        nav.speed = velocidade_passiva;
                        nav.SetDestination(destino_old.transform.position);
                        animacao.SetBool("perseguindo", false);
                        animacao.SetBool("atacando", false);
                        Estado_atual = Estado_fantasma.flutuando;
                        break;
                    }

                case Estado_fantasma.morrendo:
                    {
                        tempo_som = tempo_som + 1 * Time.deltaTime;
                        if (tempo_som > 1f)
                        {
                            gerenciar_som.clip = som_morre;
                            gerenciar_som.Play();
                            tempo_som = 0;
                        }
                        animacao.SetBool("perseguindo", false);
                        animacao.SetBool("atacando", false);
                        animacao.SetBool("morte", true);

                        // Shrinking starts after one second; by then tamanho is about 0.5, so a
                        // scale of 1 drops to zero within a few frames, is clamped to 0 (only x is
                        // tested) and the ghost moves on to respawn.
                        tempo_anima = tempo_anima + 1 * Time.deltaTime;
                        if(tempo_anima >= 1)
                        {
                            gameObject  .transform.localScale = new Vector3(gameObject.transform.localScale.x - tamanho, gameObject.transform.localScale.y - tamanho, gameObject.transform.localScale.z - tamanho);
                            if (gameObject.transform.localScale.x <= 0)
                            {
                                gameObject.transform.localScale = new Vector3(0, 0, 0);
                                tempo_anima = 0;
                               Estado_atual = Estado_fantasma.renascendo;
                            }

                        }

                        break;
                    }

                case Estado_fantasma.renascendo:
                    {
                        ativa_ataque = false;
                        animacao.SetBool("perseguindo", false);
                        animacao.SetBool("atacando", false);
                        animacao.SetBool("morte", false);
                        ativa_morte = false;
                        tamanho = 0;
                        // Holds the ghost at the last waypoint touched for the whole regrowth; the
                        // agent speed stays at the 0 set on death until flutuando restores it.
                        gameObject.transform.position = destino_old.transform.position;
                        tempo_renasce = tempo_renasce + 1 * Time.deltaTime;
                        if(tempo_renasce>=3)
                        {
                            ativa_renasce = true;
                        }
                        // Regrowth ends once x reaches 1; the scale is snapped to exactly 1 and
                        // the timers and flags are reset for the next death.
                        if (gameObject.transform.localScale.x >= 1)
                            
                        {
                            gameObject.transform.localScale = new Vector3(1, 1, 1);
                            ativa_renasce = false;
                            tempo_renasce = 0;
                            tamanho = 0;
                            Estado_atual = Estado_fantasma.flutuando;

                        }
                        break;
                    }


            }
        }
    }


    private void OnTriggerEnter(Collider colisao)
    {
        string nome = colisao.gameObject.name;
        string tag = colisao.gameObject.tag;

        // Each waypoint hit advances the patrol ring ponto1, ponto2, ponto3, ponto4 and back to
        // ponto1, and records the touched one in destino_old; names are matched exactly.
        if (nome == "ponto1")
        {
            destino = ponto2;
            destino_old = ponto1;
        }
        else if (nome == "ponto2")
        {
            destino = ponto3;
            destino_old = ponto2;
        }

        else if (nome == "ponto3")
        {
            destino = ponto4;
            destino_old = ponto3;
        }
        else if (nome == "ponto4")
        {
            destino = ponto1;
            destino_old = ponto4;
        }
        if (tag == "tocha")
        {
            // A torch has no effect while ativa_ataque is set; otherwise it stops the agent,
            // restarts tempo_anima and starts the growth of tamanho through ativa_morte.
            if (!ativa_ataque)
            {
                nav.speed = 0;
                ativa_morte = true;
                tempo_anima = 0;

                Estado_atual = Estado_fantasma.morrendo;
            }


        }


    }





}
