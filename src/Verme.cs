/*
 * Runs an enemy as a per-frame state machine: it patrols between two waypoints, chases a nearby
 * player, lands a hit after a one-second wind-up, and when struck by the sword shrinks to nothing
 * and later regrows in place. Update does nothing while the player is paused or the camera is
 * lerping. OnTriggerEnter drives the machine from outside by swapping waypoints and forcing
 * morrendo. The timers tempo_audio, tempo_anima and tempo_renasce and the scale step tamanho carry
 * across states, so where each state resets them matters.
 */
using UnityEngine;
using UnityEngine.AI;

public class Verme : MonoBehaviour
{
    public enum Estado_verme {patrulha, perseguindo, atacando, morrendo, renascendo, origem};
    public Estado_verme Estado_atual;

    private NavMeshAgent nav;
    public float velocidade_normal = 1.5f;
    public float velocidade_ataque = 2.5f;

    /// <summary>
    /// Compared with fixed thresholds: the chase starts at 3 units or less, stops at 4 or more, and
    /// the attack starts at 0.8 or less. The gap between 3 and 4 keeps the worm from flipping
    /// between patrol and chase near a single boundary.
    /// </summary>
    public float distancia_player;

    /// <summary>
    /// Per-frame scale step subtracted from every axis of localScale. It grows while ativa_morte is
    /// set, and a negative value during respawn makes the worm grow.
    /// </summary>
    public float tamanho;
    public float tempo_renasce;

    public bool ativa_morte;
    public bool ativa_renasce;

    public GameObject ponto1;
    public GameObject ponto2;
    public GameObject destino;
    public GameObject destino_old;

    public bool pode_atacar = true;
    public bool ativa_ataque;

    public GameObject particula_fumaca;

    public float tempo_anima;
    public Animator animacao;

    public AudioClip som_passos;
    public AudioClip som_ataque;
    public AudioClip som_morre;
    /// <summary>
    /// Seconds since the last sound. Every state shares it, and it is not reset on a state change.
    /// </summary>
    private float tempo_audio;
    public AudioSource gerenciar_som;
    

    // Start is called before the first frame update
    void Start()
    {
        nav = GetComponent<NavMeshAgent>();
        Estado_atual = Estado_verme.patrulha;
        gerenciar_som = GetComponent<AudioSource>();
        
        destino = ponto1;
        animacao = GetComponentInChildren<Animator>();
        destino_old = destino;
    }

    // Update is called once per frame
    void Update()
    {
        // Timers and destinations freeze on those frames, but the NavMeshAgent itself is not
        // stopped here.
        if(!GameObject.Find("player").GetComponent<player>().pause && !GameObject.Find("Main Camera").GetComponent<camera>().ativa_lerp)
        {
            distancia_player = Vector3.Distance(this.gameObject.transform.position, GameObject.Find("player").transform.position);
            if(ativa_morte)
            {
                // Starting from 0 at the sword hit, tamanho is about 0.5 when the one-second death
                // wait ends. The shrink in morrendo then takes a unit-size worm from 1 to about
                // 0.5 and then below 0, so it is gone within two frames.
                tamanho = tamanho + 0.5f * Time.deltaTime;
            }

            if(ativa_renasce)
            {
                // renascendo zeroes tamanho every frame, so here it is only -0.5 * deltaTime, and
                // subtracting it adds that much to each axis. Regrowth therefore runs at 0.5 per
                // second, about two seconds from 0 to 1.
                tamanho = tamanho - 0.5f * Time.deltaTime;
                this.gameObject.transform.localScale = new Vector3(this.gameObject.transform.localScale.x - tamanho, this.gameObject.transform.localScale.y - tamanho, this.gameObject.transform.localScale.z - tamanho);

            }
            switch(Estado_atual)
            {
                case Estado_verme.patrulha:
                    tempo_audio = tempo_audio + 1.0f * Time.deltaTime;
                    if(tempo_audio > 0.5f)
                    {
                        gerenciar_som.clip = som_passos;
                        gerenciar_som.Play();
                        tempo_audio = 0.0f;
                    }
                    pode_atacar = true;
                    // Keeps only the y and w quaternion components, so the worm turns about the
                    // vertical axis alone.
                    transform.rotation = new Quaternion(0.0f,transform.rotation.y, 0.0f, transform.rotation.w);
                    nav.speed = velocidade_normal;
                    nav.SetDestination(destino.transform.position);

                    if(distancia_player <= 3.0f && !GameObject.Find("player").GetComponent<player>().desativa_dano)
                    {
                        Estado_atual = Estado_verme.perseguindo;
                    }
                    break;
                case Estado_verme.perseguindo:

                    tempo_audio = tempo_audio + 1.0f * Time.deltaTime;
                    if(tempo_audio > 0.1f)
                    {
                        gerenciar_som.clip = som_passos;
                        gerenciar_som.Play();
                        tempo_audio = 0.0f;
                    }

                    animacao.SetBool("correndo", true);
                    
                    transform.rotation = new Quaternion(0.0f,transform.rotation.y, 0.0f, transform.rotation.w);
                    nav.speed = velocidade_ataque;
                    nav.SetDestination(GameObject.Find("player").transform.position);


                    if(distancia_player >= 4.0f)
                    {
                        animacao.SetBool("correndo", false);
                        Estado_atual = Estado_verme.patrulha;
                        
                    }

                    if(distancia_player <= 0.8f)
                    {
                        

                        animacao.SetBool("atacando", true);
                        Estado_atual = Estado_verme.atacando;
                    }
                    break;
                case Estado_verme.atacando:

                    tempo_audio = tempo_audio + 1.0f * Time.deltaTime;
                    if(tempo_audio > 0.6f)
                    {
                        gerenciar_som.clip = som_ataque;
                        gerenciar_som.Play();
                        tempo_audio = 0.0f;
                    }
                    // The hit lands once tempo_anima has counted one second in this state; speed 0
                    // holds the agent in place meanwhile.
                    tempo_anima = tempo_anima + 1.0f * Time.deltaTime;
                    nav.speed = 0.0f;
                    // The smoke turns off during the attack and comes back on in origem, or at
                    // respawn when the worm dies mid-attack.
                    particula_fumaca.SetActive(false);
                    if(tempo_anima >= 1.0f)
                    {
                        // While ativa_ataque is set, from here until origem clears it on the next
                        // frame, a sword contact is ignored.
                        ativa_ataque = true;
                        // No damage is done if the player is in its desativa_dano window or
                        // defending. Setting desativa_dano opens that window, which gosma and
                        // morcego also check.
                        if(!GameObject.Find("player").GetComponent<player>().desativa_dano &&  !GameObject.Find("player").GetComponent<player>().ativa_defesa)
                        {
                            GameObject.Find("player").GetComponent<player>().vida_atual = GameObject.Find("player").GetComponent<player>().vida_atual - 1;
                            GameObject.Find("player").GetComponent<player>().desativa_dano = true;
                        }
                        
                        tempo_anima = 0.0f;
                        Estado_atual= Estado_verme.origem;
                    }
                    break;
                // origem lasts one frame: it clears the attack state, restores smoke and speed,
                // and hands back to patrulha. The next frame's SetDestination in patrulha replaces
                // the destino_old target set here.
                case Estado_verme.origem:
                    ativa_ataque = false;
                    tempo_audio = tempo_audio + 1.0f * Time.deltaTime;
                    if(tempo_audio > 0.5f)
                    {
                        gerenciar_som.clip = som_passos;
                        gerenciar_som.Play();
                        tempo_audio = 0.0f;
                    }
                    particula_fumaca.SetActive(true);
                    transform.rotation = new Quaternion(0.0f,transform.rotation.y, 0.0f, transform.rotation.w);
                    nav.speed = velocidade_normal;
                    nav.SetDestination(destino_old.transform.position);
                    animacao.SetBool("correndo", false);
                    animacao.SetBool("atacando", false);
                    Estado_atual = Estado_verme.patrulha;
                    break;
                case Estado_verme.morrendo:
                    ativa_ataque = false;

                    tempo_audio = tempo_audio + 1.0f * Time.deltaTime;
                    if(tempo_audio > 0.6f)
                    {
                        gerenciar_som.clip = som_morre;
                        gerenciar_som.Play();
                        tempo_audio = 0.0f;
                    }

                    animacao.SetBool("morte", true);
                    pode_atacar = false;
                    tempo_anima = tempo_anima + 1.0f * Time.deltaTime;
                    nav.speed = 0.0f;
                    // For the first second only the death animation plays; after that the scale
                    // drops by tamanho each frame.
                    if(tempo_anima >= 1.0f)
                    {
                        this.gameObject.transform.localScale = new Vector3(this.gameObject.transform.localScale.x - tamanho, this.gameObject.transform.localScale.y - tamanho, this.gameObject.transform.localScale.z - tamanho);
                        // Only x is tested because all three axes get the same step. Clamping to
                        // zero lets regrowth start from nothing.
                        if(this.gameObject.transform.localScale.x <= 0.0f)
                        {
                            this.gameObject.transform.localScale = new Vector3(0.0f,0.0f,0.0f);
                            tempo_anima = 0.0f;
                            Estado_atual = Estado_verme.renascendo;
                        }
                    }
                    break;
                // The worm stays at its death spot at zero scale. After three seconds,
                // ativa_renasce starts the regrowth done at the top of Update.
                case Estado_verme.renascendo:
                    animacao.SetBool("correndo", false);
                    animacao.SetBool("atacando", false);
                    animacao.SetBool("morte", false);
                    ativa_morte = false;
                    tamanho = 0.0f;
                    tempo_renasce = tempo_renasce + 1.0f * Time.deltaTime;
                
                    if(tempo_renasce >= 3.0f)
                    {
                        ativa_renasce = true;
                    }

                    // Snapping to exactly 1 discards the last step's overshoot, and every respawn
                    // flag and timer is reset before patrol resumes.
                    if(this.gameObject.transform.localScale.x >= 1.0f)
                    {
                        this.gameObject.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
                        ativa_renasce = false;
                        tempo_renasce = 0.0f;
                        tamanho = 0.0f;
                        particula_fumaca.SetActive(true);
                    
                        Estado_atual = Estado_verme.patrulha;
                    }
                    break;
                default:
                    break;
            }
        }
        
    }

    public void OnTriggerEnter(Collider colisao)
    {
        string nome_colisao = colisao.gameObject.name;

        // Waypoints are matched by GameObject name. Reaching one targets the other and records the
        // one just reached in destino_old.
        if(nome_colisao == "ponto1")
        {
            destino = ponto2;
            destino_old = ponto1;
        }

        if(nome_colisao == "ponto2")
        {
            destino = ponto1;
            destino_old = ponto2;
        }

        // Kills only when pode_atacar is set, which morrendo clears so a dying worm isn't hit
        // again, and only when no attack is landing. tempo_anima restarts for the death wait.
        if(pode_atacar && nome_colisao == "espada" && !ativa_ataque)
        {
            nav.speed = 0.0f;
            ativa_morte = true;
            tempo_anima = 0.0f;
            Estado_atual = Estado_verme.morrendo;
        }
    }
}
