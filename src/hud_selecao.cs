/*
 * Connects the on-screen HUD and mobile buttons to the player component. Update refreshes the
 * potion and key counters, spins the key icon and shows the potion HUD only when a potion is held.
 * While not paused it also runs joystick movement and hides the heart particle 1.5 seconds after a
 * potion. The public button methods set or clear fields on player. Some calls go through the
 * player field and others through this object's own components, so this object needs both a player
 * and a CharacterController component.
 */
using UnityEngine;
using UnityEngine.UI;
public class hud_selecao : MonoBehaviour
{

    [Header("Spawn player")]
    public GameObject player;

    [Header("Caregar visual contadores ")]
    public Text contador_pocao_hud;
    public Text contador_chave_hud;

    [Header("Ativa desativa particual vida")]
    public bool ativa_cont_particula;

    [Header("Variaveis pocao")]
    public int QTD_pocao;
    public int QTD_max_pocao;
    float cont_desativa_particula;
    public GameObject particula_coracao;

    [Header("Life pocao hub")]
    public GameObject life_pocao;

    [Header("Caregar Imgs hud")]
    public GameObject botao_espada;
    public GameObject botao_tocha;
    public GameObject botao_pocao;
    public GameObject botao_escudo;
    public GameObject botao_chave;

    [Header("Ativa e desativa rot icone chave")]
    public GameObject icone;
    public bool ativa_rot_icone;
    public float velocidade_rot;
    Vector3 rotacao;

    void Start()
    {

    }

    void Update()
    {

        contador_pocao_hud.text = QTD_pocao.ToString();
        contador_chave_hud.text = gameObject.GetComponent<player>().chave + "";

        //rot icone chave
        if (ativa_rot_icone)
        {
            // velocidade_rot is an angle: it grows 100 degrees per second and is used as the z
            // Euler angle on top of a fixed -90, 180 orientation.
            velocidade_rot = velocidade_rot + 100f * Time.deltaTime;
            rotacao = new Vector3(-90, 180, velocidade_rot);
            icone.transform.rotation = Quaternion.Euler(rotacao);
        }

        if(QTD_pocao <1)
        {
            life_pocao.SetActive(false);
        }
        else
        {
            life_pocao.SetActive(true);
        }

        if(!player.GetComponent<player>().pause)
        {
            movimentos_mobile();
            if (ativa_cont_particula)
            {
                // The count runs only while unpaused, so a pause delays hiding the heart.
                cont_desativa_particula = cont_desativa_particula + 1f * Time.deltaTime;
                if (cont_desativa_particula > 1.5f)
                {
                    cont_desativa_particula = 0;
                    particula_coracao.SetActive(false);
                    ativa_cont_particula = false;
                }
            }
        }
        
       
    }

    // ativa e desativa espada
    public void Espada()
    {
        // objetos 0 selects the sword and 1 the torch.
        player.GetComponent<player>().objetos = 0;
    }

    /// <summary>
    /// ativa tocha e desativa espada
    /// </summary>
    public void Tocha()
    {
        player.GetComponent<player>().objetos = 1;
    }

    /// <summary>
    /// ativa pocao destreoi vida e ganha vida max 
    /// </summary>
    public void pocao()
    {
        // With no potions the press does nothing; otherwise health is set straight to vida_max
        // rather than raised by a fixed amount.
        if (QTD_pocao > 0)
        {
            QTD_pocao--;
            player.GetComponent<player>().vida_atual = player.GetComponent<player>().vida_max;
            ativa_cont_particula = true;
            particula_coracao.SetActive(true);
        }
    }

    //funçao para botao voltar pausa
    public void Continue()
    {
        // Undoes mobile_pause: clears pause and swaps the pause HUD back for the joystick.
        player.GetComponent<player>().pause = false;
        player.GetComponent<player>().hud_pause.SetActive(false);
        player.GetComponent<player>().joystick_mobile.SetActive(true);
    }

    /// mapa mobile
    /// 
    public void botao_mapa()
    {
        gameObject.GetComponent<player>().mapa_grande.SetActive(true);
        gameObject.GetComponent<player>().mapa_game.SetActive(true);
    }
    public void botao_fecha_mapa()
    {
        gameObject.GetComponent<player>().mapa_grande.SetActive(false);
        gameObject.GetComponent<player>().mapa_game.SetActive(false);
    }

    // botoes botao_ataque

    //ativa ataque
    public void mobile_ataque()
    {
        // Press and release handlers come in pairs; each flag stays true until its release call,
        // so a held button reads as held.
        player.GetComponent<player>().botao_ataque = true;
    }
    public void mobile_desativa_ataque()
    {
        player.GetComponent<player>().botao_ataque = false;
    }

    //ativa defesa
    public void mobile_defesa()
    {
        player.GetComponent<player>().botao_defesa = true;
    }
    public void movile_desativa_defesa()
    {
        player.GetComponent<player>().botao_defesa = false;
    }

    //ativa arma
    public void botao_armas()
    {
        player.GetComponent<player>().botao_armas = true;
    }
    public void botao_desativa_arma()
    {
        player.GetComponent<player>().botao_armas = false;
    }

    //ativa pause 
    public void mobile_pause()
    {
        player.GetComponent<player>().pause = true;
        player.GetComponent<player>().hud_pause.SetActive(true);
        player.GetComponent<player>().joystick_mobile.SetActive(false);
    }

    //interagir
    public void interagir()
    {
        player.GetComponent<player>().botao_interagir = true;
    }

    public void nao_interagi()
    {
        player.GetComponent<player>().botao_interagir = false;
    }

    //movimentaçao mobile
    public void movimentos_mobile()
    {
        // Movement runs only in joystick mode and not while a player animation is active.
        if (player.GetComponent<player>().JoyStick && !player.GetComponent<player>().ativa_animacao)
        {
            // Speed for the animator and footsteps is the CharacterController's actual velocity,
            // so it reflects the previous Move.
            player.GetComponent<player>().velocidade_atual = GetComponent<CharacterController>().velocity.magnitude;
            if (GameObject.Find("JoyImage").GetComponent<TelaJoystick>().movendo)
            {
                transform.eulerAngles = new Vector3(0, GameObject.Find("JoyImage").GetComponent<TelaJoystick>().ang_z, 0);
                // Turns the object to the joystick angle and moves forward in proportion to the
                // stick's distance from centre, scaled by velocidade and frame time.
                player.GetComponent<player>().forca_frente = GameObject.Find("JoyImage").GetComponent<TelaJoystick>().dist_centro * player.GetComponent<player>().velocidade * Time.deltaTime;
            }
            else
            {
                player.GetComponent<player>().forca_frente = 0;
            }
            if (GetComponent<player>().forca_frente >= 0.04f || GetComponent<player>().forca_frente <= -0.04f)
            {

                // When both forward and side pushes are at least 0.04 in size, both are cut to
                // 70%, so 0.1 and 0.1 become 0.07 each.
                if (GetComponent<player>().forca_lado >= 0.04f || GetComponent<player>().forca_lado <= -0.04f)
                {
                    GetComponent<player>().forca_frente = GetComponent<player>().forca_frente * 0.7f;
                    GetComponent<player>().forca_lado = GetComponent<player>().forca_lado * 0.7f;
                }
            }
            // The gravity step is recomputed each frame rather than accumulated.
            player.GetComponent<player>().forca_cima = player.GetComponent<player>().gravidade * Time.deltaTime;
            Vector3 movimetos_player = new Vector3(player.GetComponent<player>().forca_lado, player.GetComponent<player>().forca_cima, player.GetComponent<player>().forca_frente);
            // Converts the local push into world space so forward follows the facing just set.
            movimetos_player = transform.TransformDirection(movimetos_player);
            GetComponent<CharacterController>().Move(movimetos_player);



            //agora  aqui todas as animações
            player.GetComponent<player>().animacao.SetFloat("velocidade", player.GetComponent<player>().velocidade_atual);




            //audio passos
            if (GetComponent<player>().velocidade_atual > 0.1f)
            {

                // The footstep clip restarts every 0.3 seconds while speed is above 0.1 and is
                // stopped below that.
                GetComponent<player>().tempo_som = GetComponent<player>().tempo_som + 1f * Time.deltaTime;
                if (GetComponent<player>().tempo_som > 0.3f)
                {
                    GetComponent<player>().gerencia_som.clip = GetComponent<player>().passos_normal;
                    GetComponent<player>().gerencia_som.Play();
                    GetComponent<player>().tempo_som = 0;
                }
            }

            if (GetComponent<player>().velocidade_atual < 0.1f)
            {
                GetComponent<player>().gerencia_som.Stop();
            }

        }
    }
    public void sair_game()
    {
        Application.Quit();
    }




}
