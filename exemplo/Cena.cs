/*
 * Builds in code a whole test scene for the hero's scripts and lets a caller run it frame by
 * frame. nova must come first: it clears the engine, makes the player with its child objects, the
 * camera rig, the HUD images and the hidden panels, and writes their references into the fields of
 * the player, hud_selecao and camera components. novo_bau adds chests to that same scene.
 * coracoes_acesos reads the heart images back by name, and rodar moves the engine on in fixed
 * steps. Every object lives in the engine's one global list, so a second call to nova throws away
 * the first scene.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part for the hero's scripts: builds in code the objects that they look up by name
/// or read from their Inspector fields, joined as the game's scene joins them. There is no scene
/// file and no art: a placeholder is an empty object.
/// </summary>
public class Cena
{
    public GameObject player, marcador, objeto, segue_player, main_camera, pontoA, pontoB, joy_image, joy_dir;
    public player heroi;
    public hud_selecao hud;
    public camera camera;
    public TelaJoystick joystick;

    /// <summary>Makes one object with a name, a tag, a place and components.</summary>
    public static GameObject criar(string nome, string tag, Vector3 posicao, params Type[] componentes)
    {
        var objeto = new GameObject(nome, componentes);
        objeto.tag = tag;
        objeto.transform.position = posicao;
        return objeto;
    }

    static GameObject filho(GameObject pai, string nome, bool ativo, Vector3 local, params Type[] componentes)
    {
        var objeto = criar(nome, "Untagged", Vector3.zero, componentes);
        // Parenting first keeps the world position at zero, so the localPosition set next is
        // measured from the parent: the Main Camera at (0, 5, -5) keeps that offset from
        // segue_player wherever it moves.
        objeto.transform.parent = pai.transform;
        objeto.transform.localPosition = local;
        objeto.SetActive(ativo);
        return objeto;
    }

    static GameObject oculto(string nome)
    {
        // The object is inactive and has no parent, so GameObject.Find never returns it; the
        // scripts reach it only through the field it is stored in.
        var objeto = criar(nome, "Untagged", Vector3.zero);
        objeto.SetActive(false);
        return objeto;
    }

    static Image imagem(string nome, bool acesa)
    {
        var imagem = criar(nome, "Untagged", Vector3.zero, typeof(Image)).GetComponent<Image>();
        // Only the Image is switched while the object stays active, so Find still reaches it and
        // coracoes_acesos can read enabled.
        imagem.enabled = acesa;
        return imagem;
    }

    public static Cena nova()
    {
        // Clears any earlier scene and held input first; otherwise Find could return objects left
        // over from an earlier nova.
        Engine.Reset();
        var c = new Cena();
        c.player = criar("player", "Player", Vector3.zero, typeof(player), typeof(hud_selecao), typeof(CharacterController), typeof(AudioSource));
        c.heroi = c.player.GetComponent<player>();
        c.hud = c.player.GetComponent<hud_selecao>();
        c.hud.player = c.player;
        filho(c.player, "visual", true, Vector3.zero, typeof(Animator));
        c.objeto = filho(c.player, "objeto", true, new Vector3(0, 0.5f, 0.8f));
        // The marker turns the axes to the camera's view: Vertical walks along z, Horizontal along x.
        c.marcador = criar("marcador", "Untagged", Vector3.zero);
        c.marcador.transform.rotation = Quaternion.Euler(0, 90, 0);

        c.segue_player = criar("segue_player", "Untagged", Vector3.zero);
        // The Main Camera and pontoA are siblings, not parent and child, and share one spot with
        // box colliders, so they overlap and exchange trigger messages from the first frame.
        c.main_camera = filho(c.segue_player, "Main Camera", true, new Vector3(0, 5, -5), typeof(camera), typeof(BoxCollider));
        c.pontoA = filho(c.segue_player, "pontoA", true, new Vector3(0, 5, -5), typeof(BoxCollider));
        c.pontoB = criar("pontoB", "Untagged", new Vector3(0, 5, 10), typeof(BoxCollider));
        c.camera = c.main_camera.GetComponent<camera>();
        c.camera.segue_player = c.segue_player;
        c.camera.player = c.player;
        c.camera.pontoA = c.pontoA;
        c.camera.pontoB = c.pontoB;

        // coracao1 to coracao3 start lit and coracao4 to coracao7 dark, so coracoes_acesos gives 3
        // before any frame runs.
        for (int i = 1; i <= 7; i++) imagem("coracao" + i, i <= 3);
        imagem("tempo_tocha", true).fillAmount = 0;
        imagem("Arma_Espada_HUD", false);
        imagem("Arma_Tocha_HUD", false);
        imagem("escudo_botao", false);
        c.hud.contador_pocao_hud = criar("contador_pocao", "Untagged", Vector3.zero, typeof(Text)).GetComponent<Text>();
        c.hud.contador_chave_hud = criar("contador_chave", "Untagged", Vector3.zero, typeof(Text)).GetComponent<Text>();
        c.hud.life_pocao = oculto("life_pocao");
        c.hud.particula_coracao = filho(c.player, "particula_coracao", false, Vector3.zero);
        c.hud.icone = oculto("icone");
        c.hud.botao_espada = oculto("botao_espada");
        c.hud.botao_tocha = oculto("botao_tocha");
        c.hud.botao_pocao = oculto("botao_pocao");
        c.hud.botao_escudo = oculto("botao_escudo");
        c.hud.botao_chave = oculto("botao_chave");

        c.heroi.game_over = oculto("game_over");
        c.heroi.hud_pause = oculto("hud_pause");
        c.heroi.mapa_grande = oculto("mapa_grande");
        c.heroi.mapa_game = oculto("mapa_game");
        c.heroi.joystick_mobile = criar("joystick_mobile", "Untagged", Vector3.zero);
        c.heroi.dano_player = filho(c.player, "dano_player", true, Vector3.zero);
        c.heroi.espada = filho(c.player, "espada_mao", false, new Vector3(0.5f, 0.5f, 0));
        // The swinging sword carries the name that the enemies check.
        c.heroi.espada_ataque = filho(c.player, "espada", false, new Vector3(0, 0.5f, 0.8f), typeof(BoxCollider));
        c.heroi.tocha = filho(c.player, "tocha", false, new Vector3(0.5f, 0.5f, 0));
        c.heroi.tocha_costas = filho(c.player, "tocha_costas", false, new Vector3(0, 0.5f, -0.3f));
        c.heroi.fogo = filho(c.player, "Fogo_player", false, new Vector3(0.5f, 0.5f, 0.5f), typeof(SphereCollider));
        c.heroi.fogo.tag = "tocha";
        // Because the collider starts off, the fire gives no trigger messages until it is enabled;
        // as a child of the player it never pairs with the player's own collider.
        c.heroi.fogo.GetComponent<SphereCollider>().enabled = false;
        c.heroi.escudo = filho(c.player, "escudo", false, new Vector3(-0.5f, 0.5f, 0));

        c.joy_image = criar("JoyImage", "Untagged", new Vector3(150, 150, 0), typeof(RectTransform), typeof(TelaJoystick));
        c.joystick = c.joy_image.GetComponent<TelaJoystick>();
        c.joy_dir = criar("JoyDir", "Untagged", new Vector3(150, 150, 0), typeof(RectTransform));
        return c;
    }

    /// <summary>A chest (tag "bau") holding one item (tag "objeto_bau") that shows when it opens.</summary>
    public static bau novo_bau(Vector3 posicao, string conteudo)
    {
        var bau = criar("bau", "bau", posicao, typeof(bau), typeof(BoxCollider), typeof(AudioSource), typeof(Animator)).GetComponent<bau>();
        bau.luz = filho(bau.gameObject, "luz", false, new Vector3(0, 1, 0));
        // The item starts hidden and its collider starts off, two separate switches. The engine
        // skips a collider that is disabled or whose object is inactive, so both must be turned on
        // before anything can touch the item.
        bau.objeto_dentro_bau = filho(bau.gameObject, conteudo, false, new Vector3(0, 0.5f, 0), typeof(BoxCollider));
        bau.objeto_dentro_bau.tag = "objeto_bau";
        bau.objeto_dentro_bau.GetComponent<BoxCollider>().enabled = false;
        return bau;
    }

    /// <summary>How many of the HUD's seven hearts are lit.</summary>
    public static int coracoes_acesos()
    {
        int acesos = 0;
        // Find sees only active objects, so all seven hearts must stay active; if one is
        // deactivated, Find returns null and the lookup throws.
        for (int i = 1; i <= 7; i++)
            if (GameObject.Find("coracao" + i).GetComponent<Image>().enabled) acesos++;
        return acesos;
    }

    /// <summary>Runs frames of 1/60 s; false once the game has quit.</summary>
    public bool rodar(int quadros)
    {
        // Each step is 1/60 s, so 60 frames make one second. Frame still finishes the frame in
        // which Quit is called and returns false only afterwards, which ends this loop early.
        for (int i = 0; i < quadros; i++)
            if (!Engine.Frame(1f / 60)) return false;
        return true;
    }
}
