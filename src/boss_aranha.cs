/*
 * Runs a three-health spider boss fight as a per-frame state machine. The fight starts the first
 * time the player comes within 5 units: from then on the boss HUD and health bar are shown and
 * grade_boss1 rises, and once the boss is dead the HUD is swapped for agradecimento and the gate
 * comes back down. The boss can only be hurt by a trigger named espada while it rests in idle with
 * the sono object shown. Each hit sends it through dano and raiva into a pattern chosen by
 * remaining health: chasing at 3, five webs at 2, seven bombs followed by webs at 1. tempo_cansar
 * times each state and is back at 0 whenever one hands over.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;




public class boss_aranha : MonoBehaviour
{
    /// <summary>
    /// dano and raiva are short reactions after a hit, atirando_teia and atirando_bomba are the
    /// ranged patterns, and morte is never left.
    /// </summary>
    public enum Estado_aranha
    {
        idle, perseguindo, atacando, dano, morte, atirando_teia, atirando_bomba, raiva
    }
    

    /// <summary>
    /// Starts at vida_max and only drops by 1 per espada hit, so it stays a whole number and the
    /// exact comparisons with 3, 2 and 1 below match.
    /// </summary>
    [Header("Dados pocisionados")]
    public float vida;


    [Header("Hud do boss")]
    public GameObject hud_boss;
    public GameObject grade_boss1;
    public GameObject agradecimento;
    /// <summary>
    /// Added to the gate's y each frame; it grows by 1 per second and is not reset between raising
    /// and lowering, so the gate starts dropping at the speed it had when it stopped rising.
    /// </summary>
    float velocidade_grade;

    [Header("Particula1")]
    public GameObject particula1;

    [Header("Grade boss2")]
    public GameObject grade_boss2;

    /// <summary>
    /// Set 2.5 seconds into morte; switches the arena code from raising the gate to lowering it.
    /// </summary>
    [Header("Boss morto")]
    bool boss_morto;

    [Header("Distancia e velocidade boss ")]
    public float distancia_player;

    /// <summary>
    /// Latched true once the player is within 5 units; nothing here clears it.
    /// </summary>
    [Header("Quando entra na area deste boss")]
    public bool entrar;

    /// <summary>
    /// Shot counter shared by both firing states; it is zeroed when either pattern completes.
    /// </summary>
    [Header("Tiro e quantidade")]
    public int atira_teia;
    public GameObject tiro;
    public GameObject bomba;
    public GameObject sono;

    Vector3 rotacao;
    [Header("Armazena player")]
    public GameObject jogador;

    /// <summary>
    /// Shared timer for idle rest, chase length, attack wind-up, flinch, rage and time between
    /// shots.
    /// </summary>
    [Header("Para controlar cada ataque distancia")]
    public float tempo_cansar;

    [Header("Guarda as animaçoes")]
    public Animator animacao;
    /// <summary>
    /// True only while idle runs after entrar; cleared on waking or on the first hit, so one rest
    /// allows at most one hit.
    /// </summary>
    [Header("Variavel que controla se player pode tomar dano ou nao ")]
    bool sofre_dano;

    [Header("Caregar as aranhas 3d")]
    public GameObject aranha_morta;
    public GameObject aranha_viva;


    private NavMeshAgent nav;

    [Header("Som idle")]
    public AudioClip idle;
    [Header("Som irritada")]
    public AudioClip irritada;
    [Header("Som atrirando teia")]
    public AudioClip atirando_teia;
    [Header("Som atacando")]
    public AudioClip atacando;
    [Header("Som perseguindo")]
    public AudioClip perseguindo;
    [Header("Som morrendo")]
    public AudioClip som_morrendo;

    [Header("Controla som")]
    public AudioSource gerenciar_som;
    float tempo_som;



    


    public Estado_aranha Estado_atual;


    /// <summary>
    /// Also the divisor for the health bar fill.
    /// </summary>
    private float vida_max = 3f;
    public float velocidade = 2.5f;



    

    // Start is called before the first frame update
    void Start()
    {
        vida = vida_max;
        nav = GetComponent<NavMeshAgent>();
        Estado_atual = Estado_aranha.idle;
       animacao = GetComponentInChildren<Animator>();
        gerenciar_som = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // Everything below, gate movement included, stops while the player is paused.
        if(!GameObject.Find("player").GetComponent<player>().pause)
        {
            distancia_player = Vector3.Distance(gameObject.transform.position, GameObject.Find("player").transform.position);
            // On first approach the boss skips its rest and starts chasing at once.
            if (!entrar)
            {
                if (distancia_player < 5)
                {
                    
                    Estado_atual = Estado_aranha.perseguindo;
                    entrar = true;

                }
            }
            if (entrar)
            {

                if (!boss_morto)
                {
                    hud_boss.SetActive(true);

                    // With vida 2 the fill is 2/3, about 0.67; the image is found by name each
                    // frame.
                    GameObject.Find("life_aranha").GetComponent<Image>().fillAmount = vida / vida_max;

                    // The gate moves up while its local z is at or below -2.5; velocidade_grade
                    // grows each frame and is added to world y, so the gate accelerates, and its
                    // own AudioSource is played once that speed passes 0.3.
                    if (grade_boss1.transform.localPosition.z <= -2.5f)
                    {
                        if(velocidade_grade >0.3f)
                        {
                            grade_boss1.GetComponent<AudioSource>().Play();
                        }
                        velocidade_grade = velocidade_grade + 1 * Time.deltaTime;
                        grade_boss1.transform.position = new Vector3(grade_boss1.transform.position.x, grade_boss1.transform.position.y + velocidade_grade, grade_boss1.transform.position.z);

                    }
                }
                else
                {
                    hud_boss.SetActive(false);
                    agradecimento.SetActive(true);
                    // Lowering mirrors the raise, moving down while local z is at or above -4.
                    if (grade_boss1.transform.localPosition.z >= -4f)
                    {
                        if (velocidade_grade > 0.3f)
                        {
                            grade_boss1.GetComponent<AudioSource>().Play();
                        }
                        velocidade_grade = velocidade_grade + 1 * Time.deltaTime;
                        grade_boss1.transform.position = new Vector3(grade_boss1.transform.position.x, grade_boss1.transform.position.y - velocidade_grade, grade_boss1.transform.position.z);
                    }
                }
            }
            switch (Estado_atual)
            {
                case Estado_aranha.idle:
                    {
                        // Before the fight starts idle does nothing and the boss just stands.
                        if (entrar)
                        {
                            
                            tempo_som = tempo_som + 1 * Time.deltaTime;
                            gerenciar_som.volume = 0.1f;
                            gerenciar_som.clip = idle;
                            if(tempo_som > 2.2f)
                            {
                                gerenciar_som.Play();
                                tempo_som = 0;
                            }
                            
                            sono.SetActive(true);
                            sofre_dano = true;
                            nav.speed = 0;
                            tempo_cansar = tempo_cansar + 1f * Time.deltaTime;
                            // After five seconds asleep it wakes, closes the hit window and picks
                            // its next pattern from remaining health.
                            if (tempo_cansar > 5)
                            {
                                sono.SetActive(false);
                                sofre_dano = false;
                                if (vida == 3)
                                {
                                    Estado_atual = Estado_aranha.perseguindo;
                                }
                                if (vida == 2)
                                {
                                    Estado_atual = Estado_aranha.atirando_teia;
                                }
                                if(vida ==1)
                                {
                                    Estado_atual = Estado_aranha.atirando_bomba;
                                }
                                
                                tempo_cansar = 0;
                            }
                        }

                        break;
                    }

                case Estado_aranha.perseguindo:
                    {
                        tempo_som = tempo_som + 1 * Time.deltaTime;
                        gerenciar_som.volume = 1;
                        gerenciar_som.clip = perseguindo;
                        if (tempo_som > 0.2f)
                        {
                            gerenciar_som.Play();
                            tempo_som = 0;
                        }
                        sono.SetActive(false);
                        animacao.SetBool("correndo", true);
                        // Keeps only the yaw part of the rotation so the spider stays level.
                        transform.rotation = new Quaternion(0, transform.rotation.y, 0, transform.rotation.w);
                        nav.speed = velocidade;
                        nav.SetDestination(GameObject.Find("player").transform.position);
                        tempo_cansar = tempo_cansar + 1 * Time.deltaTime;
                        // A chase lasts at most ten seconds; reaching within 1 unit switches to
                        // atacando, and if both happen in one frame atacando wins because it is
                        // checked last.
                        if (tempo_cansar >= 10)
                        {
                            tempo_cansar = 0;
                            animacao.SetBool("correndo", false);
                            Estado_atual = Estado_aranha.idle;
                        }

                        if (distancia_player <1)
                        {
                            tempo_cansar = 0;
                            Estado_atual = Estado_aranha.atacando;
                        }

                        break;
                    }

                case Estado_aranha.atacando:
                    {
                        tempo_som = tempo_som + 1 * Time.deltaTime;
                        gerenciar_som.clip = atacando;
                        if (tempo_som > 0.3f)
                        {
                            gerenciar_som.Play();
                            tempo_som = 0;
                        }
                        nav.speed = 0;
                        tempo_cansar = tempo_cansar + 1 * Time.deltaTime;
                        animacao.SetBool("correndo", false);
                        animacao.SetBool("atacando", true);
                        // Half a second after reaching the player, one point comes off jogador's
                        // vida_atual and the boss goes back to rest.
                        if(tempo_cansar>0.5)
                        {
                            
                            jogador.GetComponent<player>().vida_atual--;
                            animacao.SetBool("atacando", false);
                            tempo_cansar = 0;
                            Estado_atual = Estado_aranha.idle;
                        }

                        break;
                    }

                case Estado_aranha.dano:
                    {
                        sono.SetActive(false);
                        animacao.SetBool("dano", true);
                       
                        tempo_cansar = tempo_cansar + 1 * Time.deltaTime;
                        // A one-second flinch, then raiva.
                        if(tempo_cansar>1)
                        {
                            animacao.SetBool("dano", false);
                            tempo_cansar = 0;
                            Estado_atual = Estado_aranha.raiva;
                        }

                        break;
                    }

                case Estado_aranha.raiva:
                    {
                        tempo_som = tempo_som + 1 * Time.deltaTime;
                        gerenciar_som.volume = 1;
                        gerenciar_som.clip = irritada;
                        if (tempo_som > 1f)
                        {
                            gerenciar_som.Play();
                            tempo_som = 0;
                        }
                        animacao.SetBool("raiva",true);
                        sono.SetActive(false);

                        tempo_cansar = tempo_cansar + 1 * Time.deltaTime;
                        // After one second of raiva the pattern follows health: 2 gives webs, 1
                        // gives bombs.
                        if(tempo_cansar>1)
                        {
                            animacao.SetBool("raiva", false);
                            tempo_cansar = 0;
                           if(vida==2)
                            {
                                Estado_atual = Estado_aranha.atirando_teia;
                            }
                            if (vida == 1)
                            {
                                Estado_atual = Estado_aranha.atirando_bomba;
                            }
                        }
                        break;
                    }

                case Estado_aranha.morte:
                    {
                        gerenciar_som.volume = 1;
                        gerenciar_som.clip = som_morrendo;
                        tempo_som = tempo_som + 1 * Time.deltaTime;
                        // Play is called each frame during the first second of morte and not
                        // after; at 2.5 seconds boss_morto flips the arena to its ended state
                        // while the state itself stays morte.
                        if (tempo_som < 1)
                        {
                            gerenciar_som.Play();
                        }
                        if(tempo_som > 2.5)
                        {
                            boss_morto = true;
                        }
                        sono.SetActive(false);
                        animacao.SetBool("morte", true);
                       
                        break;
                    }
                case Estado_aranha.atirando_teia:
                    {
                        sono.SetActive(false);
                        // Faces the player on the horizontal plane by using the boss's own height
                        // as the target y.
                        transform.LookAt(new Vector3(jogador.transform.position.x, gameObject.transform.position.y, jogador.transform.position.z));
                        animacao.SetBool("tiro_teia", true);
                        if (atira_teia < 5)
                        {
                            tempo_cansar = tempo_cansar + 1 * Time.deltaTime;
                            // One web every 1.2 seconds from the object named boca_aranha, moving
                            // at 10 units per second along the boss's facing.
                            if (tempo_cansar > 1.2)
                            {
                                gerenciar_som.volume = 1;
                                gerenciar_som.clip = atirando_teia;
                                gerenciar_som.Play();
                                atira_teia++;
                                Rigidbody tiro_aux = Instantiate(tiro.GetComponent<Rigidbody>(), GameObject.Find("boca_aranha").transform.position, transform.rotation);
                                tiro_aux.velocity = transform.TransformDirection(Vector3.forward * 10);

                                tempo_cansar = 0;
                            }
                            // Checked right after the increment, so the fifth shot ends the
                            // pattern in the same frame and the boss starts chasing.
                            if (atira_teia == 5)
                            {
                                atira_teia = 0;
                                animacao.SetBool("tiro_teia", false);
                                Estado_atual = Estado_aranha.perseguindo;

                            }
                        }
                        break;
                    }
                case Estado_aranha.atirando_bomba:
                    {
                        gerenciar_som.volume = 1;
                        sono.SetActive(false);
                        transform.LookAt(new Vector3(jogador.transform.position.x, gameObject.transform.position.y, jogador.transform.position.z));
                        animacao.SetBool("tiro_bomba", true);
                        if(atira_teia<7)
                        {
                            tempo_cansar = tempo_cansar + 1 * Time.deltaTime;
                            // Bombs come every 1.4 seconds with random integer pushes forward (150
                            // to 199) and up (200 to 399), since Random.Range with ints excludes
                            // the maximum.
                            if (tempo_cansar > 1.4)
                            {
                                gerenciar_som.clip = atirando_teia;
                                gerenciar_som.Play();
                                atira_teia++;
                                Rigidbody tiro_aux = Instantiate(bomba.GetComponent<Rigidbody>(), GameObject.Find("boca_aranha").transform.position, transform.rotation);
                                tiro_aux.AddForce(transform.forward * Random.Range(150, 200));
                                tiro_aux.AddForce(transform.up * Random.Range(200, 400));
                                tempo_cansar = 0;
                            }
                            // After seven bombs the counter is zeroed and the web pattern follows,
                            // firing five more before the chase.
                            if(atira_teia==7)
                            {
                                atira_teia = 0;
                                animacao.SetBool("tiro_bomba", false);
                                Estado_atual = Estado_aranha.atirando_teia;
                            }
                        }
                       
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// Hits count only while sofre_dano is set and the collider's object is named espada.
    /// </summary>
    public void OnTriggerEnter(Collider colisao)
    {
        string nome = colisao.gameObject.name;
        if(sofre_dano)
        {
            if (nome == "espada")
            {
                // A hit clears sofre_dano, takes one health and restarts the timer for dano; if
                // that was the last point, the next check overrides dano with morte in the same
                // call, so vida 1 becomes 0 and the boss dies.
                if (vida >=1)
                {
                    sofre_dano = false;
                    vida--;
                    tempo_cansar = 0;
                    Estado_atual = Estado_aranha.dano;

                }
                if(vida <=0)
                {
                    // The death timer starts from 0, not from what the last state's sound timer held.
                    tempo_som = 0;
                    Estado_atual = Estado_aranha.morte;
                }
                
            }
        }
        
    }


}
