/*
 * Runs a Unity player character each frame: death countdown, pause, blinking invincibility, a
 * carried box that follows the player, the map overlay, the heart HUD, keyboard movement with
 * footsteps, and the torch, item cycling, sword and shield. Update calls these in a fixed order.
 * While paused, or while the main camera's ativa_lerp is set, it skips everything after the death
 * and Escape checks, and it skips the tool methods while a box is carried. OnTriggerEnter applies
 * damage and shows the interaction icon while recording objeto_colidiu, OnTriggerStay acts on E or
 * the on-screen button flags, and OnTriggerExit hides the icon. Timed actions share
 * ativa_animacao, which freezes movement input until the matching timer clears it.
 */
using UnityEngine;
using UnityEngine.UI;

public class player : MonoBehaviour
{
    /// <summary>
    /// Set to true by Escape in Update; no code in this class sets it back to false.
    /// </summary>
    public bool pause;

    /// <summary>
    /// Pending grants set in OnTriggerStay and applied later by tempo_animacoes during a pick-up
    /// animation.
    /// </summary>
    private bool pegou_pocao;
    private bool pegou_chave;

    /// <summary>
    /// Per-second movement scale. Actions overwrite it: 1.5 while defending or lighting the torch,
    /// 1 inside a web, and 2.5 to restore normal speed.
    /// </summary>
    public float velocidade = 2.5f;

    /// <summary>
    /// movimentos_player only reads the keyboard axes when this is false.
    /// </summary>
    public bool JoyStick=true;

    /// <summary>
    /// Public flags for on-screen buttons, raised from outside this class and read alongside the
    /// keyboard and mouse. botao_ataque is cleared when an attack ends and botao_armas when the
    /// torch is lit.
    /// </summary>
    public bool botao_ataque;
    public bool botao_defesa;
    public bool botao_armas;
    public bool botao_interagir;

    public GameObject joystick_mobile;

    /// <summary>
    /// chave is reset to 0 when a door opens, but chave_max keeps counting and must equal the
    /// door's chave_porta to open it.
    /// </summary>
    public int chave;
    private int chave_max;

    /// <summary>
    /// vida_atual is clamped to 0..vida_max in vida_player, and only values 0 to 7 have heart
    /// images.
    /// </summary>
    public int vida_atual=3;
    public int vida_max = 3;

    
    public float velocidade_atual;

    /// <summary>
    /// Per-frame displacement already multiplied by velocidade and deltaTime. forca_lado is fed by
    /// the Vertical axis and forca_frente by the Horizontal axis.
    /// </summary>
    public float forca_lado;
    public float forca_frente;
    /// <summary>
    /// While true, damage from fire balls and slime is ignored and dano_player blinks.
    /// tempo_desativa_dano is its timer, which runs up to 10.
    /// </summary>
    public bool desativa_dano;
    public float tempo_desativa_dano;

    private bool ativa_fogo_tocha;
    /// <summary>
    /// Remaining torch fuel. 1 is full, and it drains at 0.1 per second while lit, so a full torch
    /// burns for 10 seconds.
    /// </summary>
    public float tempo_tocha;
    private float tempo_max_tocha = 1f;

    /// <summary>
    /// Constant downward step per frame. It is not accumulated, so falling speed never grows.
    /// </summary>
    public float gravidade = -3f;
    public float forca_cima;

    /// <summary>
    /// Index of the selected item, clamped to 1..limite_objetos. limite_objetos is 0 until the
    /// torch is picked up, then 1.
    /// </summary>
    public int objetos;
    private int limite_objetos;

    /// <summary>
    /// Box under the player while the left mouse button is held. Update moves it to the object
    /// named "objeto" every frame while objeto_pego is true.
    /// </summary>
    public GameObject pega_objeto;
    public bool objeto_pego;

    /// <summary>
    /// marcador gives the directions that movement input is turned into, and visual is the model
    /// rotated to face the movement.
    /// </summary>
    private GameObject marcador;
    private GameObject visual;

    public GameObject mapa_grande;
    public GameObject mapa_game;

    public GameObject hud_pause;

    /// <summary>
    /// Interactable recorded on trigger entry. The chest, pick-up, lever and Agua_life handlers in
    /// OnTriggerStay act on this object rather than on the collider they receive.
    /// </summary>
    public GameObject objeto_colidiu;

    public bool tocha_arcenal;//se tem a tocha
    private bool espada_arcenal;//se tem a espada
    public bool arco_flecha_arsenal;//se tem o arco e flecha

    public GameObject espada;
    public GameObject espada_ataque;
    private bool ativa_espada;//ativa espada
    private bool ativa_ataque;

    public float tempo_ataque;

    public GameObject tocha;
    public GameObject tocha_costas;
    public GameObject fogo;
    private bool ativa_tocha;


    public GameObject escudo;
    private bool ativa_escudo;
    public bool ativa_defesa;


    public GameObject dano_player;
    int desaparece;

    public float tempo_morte;
    public GameObject game_over;

    public AudioClip passos_normal;
    public AudioClip som_pega_objeto;
    public AudioSource gerencia_som;
    /// <summary>
    /// Seconds since the last footstep. A step plays when it passes tempo_som_max: 0.3 normally,
    /// and 0.6 with a lit torch or inside a web.
    /// </summary>
    public float tempo_som;
    private float tempo_som_max;

    public Animator animacao;

    /// <summary>
    /// One timer shared by all timed animations. It is advanced by tempo_animacoes and reset to 0
    /// by whichever action finishes.
    /// </summary>
    public float tempo_animacao;
    private float tempo_limite_animacao;
    /// <summary>
    /// While true, movement input and footsteps are skipped, but the velocity parameter is still
    /// sent to the Animator.
    /// </summary>
    public bool ativa_animacao;

    /// <summary>
    /// Mark which timed animation is running, so tempo_animacoes knows which Animator bool to clear
    /// when tempo_limite_animacao, set to 1 by each interaction, is passed.
    /// </summary>
    public bool bau;
    private bool pegar;
    private bool alavanca;

    /// <summary>
    /// Finds marcador and the player model by name once. It also picks up the child Animator and
    /// the local AudioSource used by every footstep and pick-up sound.
    /// </summary>
    private void Start ()
    {
        tempo_som_max = 0.3f;
        marcador = GameObject.Find("marcador");
        visual = GameObject.Find("player");
        objeto_pego = false;
        animacao = GetComponentInChildren<Animator>();
        gerencia_som = GetComponent<AudioSource>();
    }
	
	
	/// <summary>
	/// Checks death first and Escape second, so the game-over countdown still runs while paused.
	/// </summary>
	private void Update ()
    {
        if (vida_atual <= 0)
        {
            // Seconds since health reached zero. The application quits once it passes 5.
            tempo_morte += 1*Time.deltaTime;
            game_over.SetActive(true);
            if (tempo_morte > 5)
            {
                Application.Quit();
            }
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            pause = true;
            hud_pause.SetActive(true);
        }

        if (!pause)
        {
            // Looks the camera up by name every frame. Gameplay is frozen while its ativa_lerp is
            // true.
            if (!GameObject.Find("Main Camera").GetComponent<camera>().ativa_lerp)
            {
                tempo_animacoes();
                if (desativa_dano)//invencibilidade do player
                {
                    // Rises at 4.5 per second, so invincibility lasts about 10 / 4.5 ≈ 2.2
                    // seconds. Its integer part flips parity about every 0.22 seconds, which hides
                    // and shows dano_player to make it blink.
                    tempo_desativa_dano += 4.5f * Time.deltaTime;

                    desaparece = (int)tempo_desativa_dano;
                    if (tempo_desativa_dano < 10)
                    {
                        if ((desaparece % 2) == 0)
                        {
                            dano_player.SetActive(false);
                        }
                        if ((desaparece % 2) != 0)
                        {
                            dano_player.SetActive(true);
                        }
                    }
                    if (tempo_desativa_dano > 10)
                    {
                        dano_player.SetActive(true);
                        desativa_dano = false;
                        tempo_desativa_dano = 0;
                    }
                }

                if (objeto_pego)//função dos objetos pegos
                {
                    pega_objeto.transform.position = new Vector3(GameObject.Find("objeto").transform.position.x, GameObject.Find("objeto").transform.position.y, GameObject.Find("objeto").transform.position.z);
                }

                // mapa and vida_player run even while a box is carried, but the torch, item
                // cycling, attack and shield run only when nothing is held.
                mapa();
                vida_player();
                movimentos_player();
                if (!objeto_pego)
                {
                    habilidade_tocha();
                    mudanca_objetos();
                    ataque_mouse();
                    escudo_mouse();
                }
            }
        }
    }

    /// <summary>
    /// Only runs with JoyStick false.
    /// </summary>
    public void movimentos_player()
    {
        if (JoyStick == false)
        {
            // Read before Move, so this is the controller's velocity from the previous frame. The
            // footstep checks below use it.
            velocidade_atual = GetComponent<CharacterController>().velocity.magnitude;

            if (!ativa_animacao)
            {
                forca_lado = Input.GetAxis("Vertical") * velocidade * Time.deltaTime;
                forca_frente = Input.GetAxis("Horizontal") * velocidade * Time.deltaTime;


                forca_cima = gravidade * Time.deltaTime;


                // Diagonal input is scaled by 0.7, about 1/√2, so diagonal speed matches straight
                // speed. For example, with velocidade 2.5 and deltaTime 0.02, full input gives
                // 0.05 on each axis, which becomes 0.035 each. Input below 0.04 on either axis is
                // left unscaled.
                if (forca_frente >= 0.04f || forca_frente <= -0.04f)
                {
                    if (forca_lado >= 0.04f || forca_lado <= -0.04f)
                    {
                        forca_frente = forca_frente * 0.7f;
                        forca_lado = forca_lado * 0.7f;
                    }
                }

                Vector3 mover = new Vector3(-forca_lado, forca_cima, forca_frente);

                // Turns the input into world space along marcador's orientation, so "forward"
                // follows that object, not the world axes.
                mover = marcador.transform.TransformDirection(mover);

                // Rotates the model only when there is real horizontal input, which keeps
                // LookRotation from getting a zero vector when the player stands still.
                if (forca_lado >= 0.01 || forca_lado <= -0.01 || forca_frente >= 0.01 || forca_frente <= -0.01)
                {
                    Vector3 visuals = new Vector3(mover.x, 0, mover.z);
                    visual.transform.rotation = Quaternion.LookRotation(visuals);
                }


                GetComponent<CharacterController>().Move(mover);

                if (velocidade_atual > 0.1f)
                {
                    tempo_som += 1*Time.deltaTime;
                    if (tempo_som > tempo_som_max)
                    {
                        gerencia_som.clip = passos_normal;
                        gerencia_som.Play();
                        tempo_som = 0;
                    }

                }
                // Below 0.1 the step sound stops immediately. tempo_som is not reset, so the next
                // step can play sooner after moving again.
                if (velocidade_atual < 0.1f)
                {
                    gerencia_som.Stop();
                }
            }
            animacao.SetFloat("velocidade", velocidade_atual);
        }
    }

    /// <summary>
    /// Clamps negative health to 0 first. It then turns on hearts coracao1 to coracaoN for N =
    /// vida_atual and turns off the rest. Each heart is found by name every frame.
    /// </summary>
    public void vida_player()
    {
        if (vida_atual < 0)
        {
            vida_atual = 0;
        }
        switch (vida_atual)
        {
            case 0:
                GameObject.Find("coracao1").GetComponent<Image>().enabled = false;
                GameObject.Find("coracao2").GetComponent<Image>().enabled = false;
                GameObject.Find("coracao3").GetComponent<Image>().enabled = false;
                GameObject.Find("coracao4").GetComponent<Image>().enabled = false;
                GameObject.Find("coracao5").GetComponent<Image>().enabled = false;
                GameObject.Find("coracao6").GetComponent<Image>().enabled = false;
                GameObject.Find("coracao7").GetComponent<Image>().enabled = false;
                break;

            case 1:
                GameObject.Find("coracao1").GetComponent<Image>().enabled = true;
                GameObject.Find("coracao2").GetComponent<Image>().enabled = false;
                GameObject.Find("coracao3").GetComponent<Image>().enabled = false;
                GameObject.Find("coracao4").GetComponent<Image>().enabled = false;
                GameObject.Find("coracao5").GetComponent<Image>().enabled = false;
                GameObject.Find("coracao6").GetComponent<Image>().enabled = false;
                GameObject.Find("coracao7").GetComponent<Image>().enabled = false;
                break;
            case 2:
                GameObject.Find("coracao1").GetComponent<Image>().enabled = true;
                GameObject.Find("coracao2").GetComponent<Image>().enabled = true;
                GameObject.Find("coracao3").GetComponent<Image>().enabled = false;
                GameObject.Find("coracao4").GetComponent<Image>().enabled = false;
                GameObject.Find("coracao5").GetComponent<Image>().enabled = false;
                GameObject.Find("coracao6").GetComponent<Image>().enabled = false;
                GameObject.Find("coracao7").GetComponent<Image>().enabled = false;
                break;
            case 3:
                GameObject.Find("coracao1").GetComponent<Image>().enabled = true;
                GameObject.Find("coracao2").GetComponent<Image>().enabled = true;
                GameObject.Find("coracao3").GetComponent<Image>().enabled = true;
                GameObject.Find("coracao4").GetComponent<Image>().enabled = false;
                GameObject.Find("coracao5").GetComponent<Image>().enabled = false;
                GameObject.Find("coracao6").GetComponent<Image>().enabled = false;
                GameObject.Find("coracao7").GetComponent<Image>().enabled = false;
                break;
            case 4:
                GameObject.Find("coracao1").GetComponent<Image>().enabled = true;
                GameObject.Find("coracao2").GetComponent<Image>().enabled = true;
                GameObject.Find("coracao3").GetComponent<Image>().enabled = true;
                GameObject.Find("coracao4").GetComponent<Image>().enabled = true;
                GameObject.Find("coracao5").GetComponent<Image>().enabled = false;
                GameObject.Find("coracao6").GetComponent<Image>().enabled = false;
                GameObject.Find("coracao7").GetComponent<Image>().enabled = false;
                break;
            case 5:
                GameObject.Find("coracao1").GetComponent<Image>().enabled = true;
                GameObject.Find("coracao2").GetComponent<Image>().enabled = true;
                GameObject.Find("coracao3").GetComponent<Image>().enabled = true;
                GameObject.Find("coracao4").GetComponent<Image>().enabled = true;
                GameObject.Find("coracao5").GetComponent<Image>().enabled = true;
                GameObject.Find("coracao6").GetComponent<Image>().enabled = false;
                GameObject.Find("coracao7").GetComponent<Image>().enabled = false;
                break;
            case 6:
                GameObject.Find("coracao1").GetComponent<Image>().enabled = true;
                GameObject.Find("coracao2").GetComponent<Image>().enabled = true;
                GameObject.Find("coracao3").GetComponent<Image>().enabled = true;
                GameObject.Find("coracao4").GetComponent<Image>().enabled = true;
                GameObject.Find("coracao5").GetComponent<Image>().enabled = true;
                GameObject.Find("coracao6").GetComponent<Image>().enabled = true;
                GameObject.Find("coracao7").GetComponent<Image>().enabled = false;
                break;
            case 7:
                GameObject.Find("coracao1").GetComponent<Image>().enabled = true;
                GameObject.Find("coracao2").GetComponent<Image>().enabled = true;
                GameObject.Find("coracao3").GetComponent<Image>().enabled = true;
                GameObject.Find("coracao4").GetComponent<Image>().enabled = true;
                GameObject.Find("coracao5").GetComponent<Image>().enabled = true;
                GameObject.Find("coracao6").GetComponent<Image>().enabled = true;
                GameObject.Find("coracao7").GetComponent<Image>().enabled = true;
                break;
            // Health above 7 leaves the hearts as they were.
            default:
                break;
        }

        // This clamp runs after the switch. For example, a pickup that raises health from 3 to 4
        // with vida_max 3 shows four hearts for one frame, and three from the next frame on.
        if (vida_atual > vida_max)
        {
            vida_atual = vida_max;
        }
    }
  
    public void habilidade_tocha()
    {
        // Fill is remaining fuel over the maximum. Since the maximum is 1, 0.25 fuel shows a
        // quarter bar.
        GameObject.Find("tempo_tocha").GetComponent<Image>().fillAmount = tempo_tocha / tempo_max_tocha;
        if (ativa_fogo_tocha == true)
        {
            // Ends the lighting animation after 0.8 seconds and releases movement. This relies on
            // tempo_animacoes advancing tempo_animacao while ativa_animacao is set.
            if (tempo_animacao > 0.8f)
            {
                animacao.SetBool("acender_tocha", false);
                ativa_animacao = false;
                tempo_animacao = 0;
            }
            tempo_som_max = 0.6f;
            tempo_tocha -= 0.1f * Time.deltaTime;
            // When the fuel runs out, it restores normal speed and step rhythm, hides and disables
            // the fire collider, and puts the torch back on the back.
            if (tempo_tocha <= 0)
            {
                animacao.SetBool("tocha_acesa", false);
                velocidade = 2.5f;
                fogo.SetActive(false);
                ativa_fogo_tocha = false;
                fogo.GetComponent<SphereCollider>().enabled = false;
                tocha.SetActive(false);
                tocha_costas.SetActive(true);
                tempo_som_max = 0.3f;
            }
        }
    }

    public void mudanca_objetos()
    {
        // Once the sword is owned, it is shown in hand every frame except during an attack, when
        // ataque_mouse hides it.
        if (espada_arcenal == true)
        {
            if (ativa_ataque == false)
            {
                GameObject.Find("Arma_Espada_HUD").GetComponent<Image>().enabled = true;
                espada.SetActive(true);
                ativa_espada = true;
            }
        }

        // Q and R change the index before the switch and the clamp below. The switch can therefore
        // see an out-of-range value for the frame of the keypress.
        if (Input.GetKeyDown (KeyCode.Q))
        {
            objetos -= 1;
        }
        if (Input.GetKeyDown(KeyCode.R))
        {
            objetos += 1;
        }



        switch (objetos)
        {
            case 1:
                // Selecting the torch marks it as ready. The back model is shown only while it is
                // not burning.
                if (tocha_arcenal == true)
                {
                    GameObject.Find("Arma_Tocha_HUD").GetComponent<Image>().enabled = true;
                    if (ativa_fogo_tocha == false)
                    {
                        tocha_costas.SetActive(true);
                    }
                    ativa_tocha = true;
                }
                break;
            case 2:
                // Selecting the bow hides the torch and empties its fuel.
                if (arco_flecha_arsenal == true)
                {
                    GameObject.Find("Arma_Tocha_HUD").GetComponent<Image>().enabled = false;
                    tocha.SetActive(false);
                    ativa_tocha = false;
                    tempo_tocha = 0;
                }
                break;
            default:
                break;
        }



        // The lower bound is applied before the upper bound. With limite_objetos still 0, objetos
        // goes 0 → 1 → 0 and stays 0 until the torch is picked up.
        if (objetos < 1)
        {
            objetos = 1;
        }
        if (objetos > limite_objetos)
        {
            objetos = limite_objetos;
        }
    }

    /// <summary>
    /// An attack starts only with the sword equipped, the torch not burning and the shield not
    /// raised. It swaps the idle sword for the attacking model and locks movement.
    /// </summary>
    public void ataque_mouse()
    {
        if ((ativa_fogo_tocha == false && (botao_ataque == true) && (ativa_espada == true)) && (ativa_defesa == false))
        {
            animacao.SetBool("ataque_espada", true);
            espada_ataque.SetActive(true);
            ativa_animacao = true;
            espada.SetActive(false);
            ativa_ataque = true;
        }

        // The attack lasts 0.5 seconds. Then the idle sword comes back and botao_ataque is
        // cleared, so one press gives one swing.
        if (ativa_ataque == true)
        {
            tempo_ataque += 1 * Time.deltaTime;
            if (tempo_ataque >= 0.5f)
            {
                animacao.SetBool("ataque_espada", false);
                espada_ataque.SetActive(false);
                ativa_animacao = false;
                espada.SetActive(true);
                tempo_ataque = 0;
                botao_ataque = false;
                ativa_ataque = false;
            }
        }
    }

    /// <summary>
    /// Raising the shield needs the button and the shield. Lowering it also needs the torch not
    /// burning. The lowering branch writes speed 2.5 on every frame the shield is owned and down.
    /// </summary>
    public void escudo_mouse()
    {
        if ((botao_defesa == true) && (ativa_escudo == true))
        {
            // Defense starts when no attack is running, or whenever the torch is burning.
            if ((ativa_ataque==false)|| (ativa_fogo_tocha == true))
            {
                ativa_defesa = true;
                animacao.SetBool("defesa", true);
                velocidade = 1.5f;
            }
        }
        if (((botao_defesa == false) && (ativa_fogo_tocha == false)) && (ativa_escudo == true))
        {
            ativa_defesa = false;
            animacao.SetBool("defesa", false);
            velocidade = 2.5f;
        }
    }

    /// <summary>
    /// Both maps are shown only while Tab is held.
    /// </summary>
    public void mapa()
    {
        if (Input.GetKeyDown(KeyCode.Tab))
        {
            mapa_grande.SetActive(true);
            mapa_game.SetActive(true);
        }
        if (Input.GetKeyUp(KeyCode.Tab))
        {
            mapa_grande.SetActive(false);
            mapa_game.SetActive(false);
        }
    }

    /// <summary>
    /// Advances the shared animation timer and ends each timed action once it passes
    /// tempo_limite_animacao. bau, pegar and alavanca are each checked on their own, but they share
    /// the one timer.
    /// </summary>
    public void tempo_animacoes()
    {
        if (ativa_animacao == true)
        {
            tempo_animacao += 1*Time.deltaTime;
            if (bau)
            {
                if (tempo_animacao > tempo_limite_animacao)
                {
                    animacao.SetBool("abrir_bau", false);
                    ativa_animacao = false;
                    bau = false;
                    tempo_animacao = 0;
                }
            }
            if (pegar)
            {
                // Grants a potion: the maximum goes up by one and the current count is refilled to
                // the new maximum. This is applied once, on the first pick-up frame.
                if (pegou_pocao)
                {
                    GetComponent<hud_selecao>().botao_pocao.SetActive(true);
                    GetComponent<hud_selecao>().QTD_max_pocao += 1;
                    GetComponent<hud_selecao>().QTD_pocao = GetComponent<hud_selecao>().QTD_max_pocao;
                    pegou_pocao = false;
                }
                if (pegou_chave)
                {
                    // Adds a key to both counters: chave for the current count and chave_max for
                    // the total ever collected, which doors check.
                    GetComponent<hud_selecao>().botao_chave.SetActive(true);
                    chave += 1;
                    chave_max += 1;
                    pegou_chave = false;
                }
                if (tempo_animacao > tempo_limite_animacao)
                {
                    animacao.SetBool("pegar_objeto", false);
                    ativa_animacao = false;
                    pegar = false;
                    tempo_animacao = 0;
                }
            }
            if (alavanca)
            {
                if (tempo_animacao > tempo_limite_animacao)
                {
                    animacao.SetBool("alavanca", false);
                    ativa_animacao = false;
                    alavanca = false;
                    tempo_animacao = 0;
                }
            }
        }
    }

    /// <summary>
    /// Applies damage and shows the interaction prompt when a trigger is entered. Interactable
    /// colliders are recorded in objeto_colidiu for OnTriggerStay to use.
    /// </summary>
    public void OnTriggerEnter(Collider colisao)
    {
        string tag = colisao.gameObject.tag;
        string name = colisao.gameObject.name;

        // Fire balls are blocked by the raised shield and by invincibility. Each hit costs 1
        // health and starts the blink timer.
        if (ativa_defesa == false)
        {
            if (desativa_dano == false)
            {
                if (tag == "bola_fogo")
                {
                    vida_atual -= 1;
                    desativa_dano = true;
                }
            }
        }

        // Web slows movement to 1 and halves the step rhythm until OnTriggerExit restores both.
        if (tag == "teia")
        {
            velocidade = 1f;
            tempo_som_max = 0.6f;
        }

        // Floor slime ignores the shield and is blocked only by invincibility.
        if (tag == "gosma_chao")
        {
            if (desativa_dano == false)
            {
                vida_atual -= 1;
                desativa_dano = true;
            }
        }

        // A heart pickup adds 1 health, which vida_player later clamps to vida_max, starts the
        // heart particles and hides the pickup.
        if (name == "coracao")
        {
            vida_atual += 1;
            GetComponent<hud_selecao>().ativa_cont_particula = true;
            GetComponent<hud_selecao>().particula_coracao.SetActive(true);
            objeto_colidiu = colisao.gameObject;
            objeto_colidiu.SetActive(false);
        }
        if (ativa_tocha == true)
        {
            // Shows the prompt. The fuel is refilled here only if E or botao_interagir is active
            // in the same frame the trigger is entered.
            if (tag == "tocha")
            {
                GetComponent<hud_selecao>().icone.SetActive(true);
                GetComponent<hud_selecao>().ativa_rot_icone = true;

                if ((Input.GetKeyDown(KeyCode.E)) || (botao_interagir == true))
                {
                    ativa_fogo_tocha = true;
                    botao_interagir = false;
                    GameObject.Find("Fogo_player").GetComponent<SphereCollider>().enabled = true;
                    tempo_tocha = tempo_max_tocha;
                }
            }
        }
        if (tag == "bau")
        {
            GetComponent<hud_selecao>().icone.SetActive(true);
            GetComponent<hud_selecao>().ativa_rot_icone = true;
            objeto_colidiu = colisao.gameObject;
        }
        if (name == "espada_player")
        {
            GetComponent<hud_selecao>().icone.SetActive(true);
            GetComponent<hud_selecao>().ativa_rot_icone = true;
            objeto_colidiu = colisao.gameObject;
        }
        if (tag == "Alavanca")
        {
            GetComponent<hud_selecao>().icone.SetActive(true);
            GetComponent<hud_selecao>().ativa_rot_icone = true;
            objeto_colidiu = colisao.gameObject;

        }
        // The icon appears only when chave_max equals the door's chave_porta. ativa_rot_icone is
        // set either way.
        if (tag == "porta")
        {
            objeto_colidiu = colisao.gameObject;
            if (chave_max == objeto_colidiu.GetComponent<grade_chave>().chave_porta)
            {
                GetComponent<hud_selecao>().icone.SetActive(true);
            }
            GetComponent<hud_selecao>().ativa_rot_icone = true;
        }
        if (name == "Agua_life")
        {
            GetComponent<hud_selecao>().icone.SetActive(true);
            GetComponent<hud_selecao>().ativa_rot_icone = true;
            objeto_colidiu = colisao.gameObject;
        }
    }
    /// <summary>
    /// Runs every frame while overlapping. Each interaction fires on the E key-down frame or while
    /// the matching on-screen flag is set.
    /// </summary>
    public void OnTriggerStay(Collider colisao)
    {
        string tag = colisao.gameObject.tag;
        string name = colisao.gameObject.name;
        if (ativa_tocha == true)
        {
            if (tag == "tocha")
            {
                // Lighting the torch uses botao_armas, not botao_interagir. It slows the player to
                // 1.5, locks movement for the lighting animation, enables the fire collider and
                // fills the fuel to 1.
                if ((Input.GetKeyDown(KeyCode.E)) || (botao_armas == true))
                {
                    GetComponent<hud_selecao>().icone.SetActive(false);
                    GetComponent<hud_selecao>().ativa_rot_icone = false;
                    tocha.SetActive(true);
                    tocha_costas.SetActive(false);
                    animacao.SetBool("acender_tocha", true);
                    botao_armas = false;
                    ativa_animacao = true;
                    velocidade = 1.5f;
                    animacao.SetBool("tocha_acesa", true);
                    ativa_fogo_tocha = true;
                    fogo.SetActive(true);
                   GameObject.Find("Fogo_player").GetComponent<SphereCollider>().enabled = true;
                       tempo_tocha = tempo_max_tocha;
                    }
            }
        }
        // Picking up or dropping a box follows the left mouse button. Update then keeps the box at
        // the "objeto" position and skips the tools while it is held.
        if (tag == "caixas")
        {
            pega_objeto = colisao.gameObject;
            if  (Input.GetMouseButtonDown(0))
            {
                    objeto_pego = true;
            }
            if (Input.GetMouseButtonUp(0))
            {
                    objeto_pego = false;
            }
        }

        if (tag == "bau")
        {
            if ((Input.GetKeyDown(KeyCode.E) || (botao_interagir)))
            {
                // A chest opens only once, since its bau component's abre_bau is checked and then
                // set. The torch must not be burning. The opening animation runs for 1 second.
                if ((ativa_fogo_tocha == false)&& (objeto_colidiu.GetComponent<bau>().abre_bau==false))
                {
                    GetComponent<hud_selecao>().icone.SetActive(false);
                    GetComponent<hud_selecao>().ativa_rot_icone = false;
                    ativa_animacao = true;
                    animacao.SetBool("abrir_bau", true);
                    objeto_colidiu.GetComponent<bau>().abre_bau = true;
                    objeto_colidiu.GetComponent<AudioSource>().Play();
                    bau = true;
                    tempo_limite_animacao = 1;
                }
            }
        }
        if (tag == "objeto_bau")
        {
            if ((Input.GetKeyDown(KeyCode.E) || (botao_interagir)))
            {
                if (ativa_fogo_tocha == false)
                {
                    GetComponent<hud_selecao>().icone.SetActive(false);
                    GetComponent<hud_selecao>().ativa_rot_icone = false;
                    gerencia_som.clip = som_pega_objeto;
                    gerencia_som.Play();
                    ativa_animacao = true;
                    animacao.SetBool("pegar_objeto", true);
                    // Sets ativa_destruicao on the object recorded in objeto_colidiu, not on this
                    // collider, and starts a 1-second pick-up animation.
                    objeto_colidiu.GetComponent<bau>().ativa_destruicao = true;
                    pegar = true;
                    tempo_limite_animacao = 1;
                }
            }
        }
        if (tag == "Alavanca")
        {
            if ((Input.GetKeyDown(KeyCode.E) || (botao_interagir)))
            {
                if (ativa_fogo_tocha == false)
                {
                    GetComponent<hud_selecao>().icone.SetActive(false);
                    GetComponent<hud_selecao>().ativa_rot_icone = false;
                    alavanca = true;
                    tempo_limite_animacao = 1;
                    ativa_animacao = true;
                    animacao.SetBool("alavanca", true);
                    // Pulls the lever and disables its BoxCollider so the same lever is not pulled
                    // again.
                    objeto_colidiu.GetComponent<alavanca>().Alavanca = true;
                    objeto_colidiu.GetComponent<AudioSource>().Play();
                    objeto_colidiu.GetComponent<BoxCollider>().enabled = false;
                }
            }
        }
        if (name == "espada_player")
        {
                if ((Input.GetKeyDown(KeyCode.E) || (botao_interagir)))
                {
                    GetComponent<hud_selecao>().icone.SetActive(false);
                    gerencia_som.clip = som_pega_objeto;
                    gerencia_som.Play();
                    GetComponent<hud_selecao>().ativa_rot_icone = false;
                GetComponent<hud_selecao>().botao_espada.SetActive(true);
                    ativa_animacao = true;
                    espada_arcenal = true;
                    animacao.SetBool("pegar_objeto", true);
                // Destroys the sword pickup and sets espada_arcenal. From the next mudanca_objetos
                // call on, the sword is shown in hand.
                Destroy(objeto_colidiu.gameObject);
                    pegar = true;
                    tempo_limite_animacao = 1;
                }
        }
        if (name == "pocao")
        {
            if ((Input.GetKeyDown(KeyCode.E) || (botao_interagir)))
            {
                GetComponent<hud_selecao>().icone.SetActive(false);
                GetComponent<hud_selecao>().ativa_rot_icone = false;
                // Only marks the potion as pending. It is granted in tempo_animacoes while a
                // pick-up animation is running.
                pegou_pocao = true;
            }
        }
        if (name == "tocha_player")
        {
            if ((Input.GetKeyDown(KeyCode.E) || (botao_interagir)))
            {
                GetComponent<hud_selecao>().icone.SetActive(false);
                GetComponent<hud_selecao>().ativa_rot_icone = false;
                GetComponent<hud_selecao>().botao_tocha.SetActive(true);
                // Owning the torch raises the item limit to 1, which lets objetos leave 0.
                limite_objetos = 1;
                tocha_arcenal = true;
            }
        }
        if (name == "Chave")
        {
            if ((Input.GetKeyDown(KeyCode.E) || (botao_interagir)))
            {
                GetComponent<hud_selecao>().icone.SetActive(false);
                GetComponent<hud_selecao>().ativa_rot_icone = false;
                // Only marks the key as pending. It is counted in tempo_animacoes while a pick-up
                // animation is running.
                pegou_chave = true;
            }
        }
        if (name == "escudo_bau")
        {
            if ((Input.GetKeyDown(KeyCode.E) || (botao_interagir)))
            {
                GetComponent<hud_selecao>().icone.SetActive(false);
                GetComponent<hud_selecao>().ativa_rot_icone = false;
                GameObject.Find("escudo_botao").GetComponent<Image>().enabled = true;
                GetComponent<hud_selecao>().botao_escudo.SetActive(true);
                escudo.SetActive(true);
                ativa_escudo = true;
            }
        }
        if (tag == "porta")
        {
            if ((Input.GetKeyDown(KeyCode.E) || (botao_interagir)))
            {
                objeto_colidiu = colisao.gameObject;
                // The door opens only when the total keys collected equals its chave_porta.
                // Opening resets chave to 0 but keeps chave_max.
                if (chave_max == objeto_colidiu.GetComponent<grade_chave>().chave_porta)
                {
                    GetComponent<hud_selecao>().icone.SetActive(false);
                    GetComponent<hud_selecao>().ativa_rot_icone = false;
                    chave = 0;
                    objeto_colidiu.GetComponent<AudioSource>().Play();
                    objeto_colidiu.GetComponent<grade_chave>().ativa_abrir = true;
                }
            }
        }
        if (name == "Agua_life")
        {
            if ((Input.GetKeyDown(KeyCode.E) || (botao_interagir)))
            {
                if (ativa_fogo_tocha == false)
                {
                    GetComponent<hud_selecao>().icone.SetActive(false);
                    GetComponent<hud_selecao>().particula_coracao.SetActive(true);
                    GetComponent<hud_selecao>().ativa_cont_particula = true;
                    GetComponent<hud_selecao>().ativa_rot_icone = false;
                    GetComponent<hud_selecao>().QTD_pocao = GetComponent<hud_selecao>().QTD_max_pocao;
                    // Full heal: health goes to vida_max and potions are refilled to their
                    // maximum. The pickup is then destroyed and a 1-second pick-up animation
                    // starts.
                    vida_atual = vida_max;
                    ativa_animacao = true;
                    gerencia_som.clip = som_pega_objeto;
                    gerencia_som.Play();
                    animacao.SetBool("pegar_objeto", true);
                    Destroy(objeto_colidiu.gameObject);
                    pegar = true;
                    tempo_limite_animacao = 1;
                }
            }
        }
    }
    /// <summary>
    /// Hides the interaction prompt when leaving any interactable, and undoes the web's slowdown.
    /// </summary>
    public void OnTriggerExit(Collider colisao)
    {
        string tag = colisao.gameObject.tag;
        string name = colisao.gameObject.name;
        if (name == "espada_player")
        {
            GetComponent<hud_selecao>().ativa_rot_icone = false;
            GetComponent<hud_selecao>().icone.SetActive(false);
        }
        if (name == "Agua_life")
        {
            GetComponent<hud_selecao>().ativa_rot_icone = false;
            GetComponent<hud_selecao>().icone.SetActive(false);
        }
        if (tag == "porta")
        {
            GetComponent<hud_selecao>().ativa_rot_icone = false;
            GetComponent<hud_selecao>().icone.SetActive(false);
        }
        if (name == "escudo_bau")
        {
            GetComponent<hud_selecao>().ativa_rot_icone = false;
            GetComponent<hud_selecao>().icone.SetActive(false);
        }
        if (name == "Chave")
        {
            GetComponent<hud_selecao>().ativa_rot_icone = false;
            GetComponent<hud_selecao>().icone.SetActive(false);
        }
        if (name == "tocha_player")
        {
            GetComponent<hud_selecao>().ativa_rot_icone = false;
            GetComponent<hud_selecao>().icone.SetActive(false);
        }
        if (name == "pocao")
        {
            GetComponent<hud_selecao>().ativa_rot_icone = false;
            GetComponent<hud_selecao>().icone.SetActive(false);
        }
        if (tag == "Alavanca")
        {
            GetComponent<hud_selecao>().ativa_rot_icone = false;
            GetComponent<hud_selecao>().icone.SetActive(false);
        }
        if (tag == "objeto_bau")
        {
            GetComponent<hud_selecao>().ativa_rot_icone = false;
            GetComponent<hud_selecao>().icone.SetActive(false);
        }
        if (tag == "bau")
        {
            GetComponent<hud_selecao>().ativa_rot_icone = false;
            GetComponent<hud_selecao>().icone.SetActive(false);
        }
        if (tag == "tocha")
        {
            GetComponent<hud_selecao>().ativa_rot_icone = false;
            GetComponent<hud_selecao>().icone.SetActive(false);
        }
        if (tag == "teia")
        {
            // Restores normal speed and step rhythm after the web, whatever the speed was before
            // entering it.
            velocidade = 2.5f;
            tempo_som_max = 0.3f;
        }
    }

}
