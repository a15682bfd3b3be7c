/*
 * Xunit tests check the hero's items: chests, keys and doors, potions, the healing water, the
 * sword, shield and torch, carried boxes and the Q/R item selector. Each test builds a scene with
 * teclado, one of the statically imported ajuda helpers. It then steps the scene with rodar,
 * apertar, andar and pegar and asserts on fields of the hero, the HUD and the placed objects. Some
 * tests reassign cena to a new teclado scene to check a second case from a fresh start.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static ajuda;

public class itens_testes
{
    /// <summary>
    /// Checks the enabled flag of the Image on the object found by name. If no object has that
    /// name, GameObject.Find returns null and the test fails with an exception.
    /// </summary>
    static bool imagem(string nome) => GameObject.Find(nome).GetComponent<Image>().enabled;

    [Fact]
    public void abre_o_bau_uma_vez_e_nao_com_a_tocha_acesa()
    {
        var cena = teclado();
        var bau = Cena.novo_bau(Vector3.zero, "pocao");
        cena.rodar(1);
        cena.apertar(KeyCode.E);
        Assert.True(bau.abre_bau);
        // Opening shows the chest's light and its contents, but the contents' collider stays off
        // at first and is only expected on after 60 more steps of rodar.
        Assert.True(bau.luz.activeSelf && bau.objeto_dentro_bau.activeSelf);
        Assert.False(bau.objeto_dentro_bau.GetComponent<BoxCollider>().enabled);
        cena.rodar(60);
        Assert.True(bau.objeto_dentro_bau.GetComponent<BoxCollider>().enabled);

        // Second case: with the torch lit, pressing E beside a new chest leaves abre_bau false.
        cena = teclado();
        cena.acender_tocha();
        bau = Cena.novo_bau(Vector3.zero, "pocao");
        cena.rodar(1);
        cena.apertar(KeyCode.E);
        Assert.False(bau.abre_bau);
    }

    [Fact]
    public void tira_o_que_o_bau_guarda()
    {
        var cena = teclado();
        // tirar_do_bau returns the chest, and the taken item's object must be inactive afterwards.
        var bau = cena.tirar_do_bau("Chave");
        Assert.False(bau.objeto_dentro_bau.activeSelf);
        Assert.Equal(1, cena.heroi.chave);
        Assert.True(cena.hud.botao_chave.activeSelf);

        // One potion taken makes both QTD_max_pocao and QTD_pocao read 1.
        cena.tirar_do_bau("pocao");
        Assert.Equal(1, cena.hud.QTD_max_pocao);
        Assert.Equal(1, cena.hud.QTD_pocao);
        Assert.True(cena.hud.botao_pocao.activeSelf);

        cena.tirar_do_bau("escudo_bau");
        Assert.True(cena.heroi.escudo.activeSelf && cena.hud.botao_escudo.activeSelf && imagem("escudo_botao"));

        // After the torch is taken, objetos reads 1, the count the Q/R test relies on.
        cena.tirar_do_bau("tocha_player");
        Assert.True(cena.hud.botao_tocha.activeSelf && imagem("Arma_Tocha_HUD"));
        Assert.True(cena.heroi.tocha_costas.activeSelf);
        Assert.Equal(1, cena.heroi.objetos);
    }

    [Fact]
    public void bebe_uma_pocao()
    {
        var cena = teclado();
        // With no potion held, pocao() must leave vida_atual at 1 and life_pocao hidden.
        cena.heroi.vida_atual = 1;
        cena.hud.pocao();
        cena.rodar(1);
        Assert.Equal(1, cena.heroi.vida_atual);
        Assert.False(cena.hud.life_pocao.activeSelf);

        cena.tirar_do_bau("pocao");
        Assert.True(cena.hud.life_pocao.activeSelf);
        Assert.Equal("1", cena.hud.contador_pocao_hud.text);
        // Drinking the single potion takes vida_atual from 1 to 3 and QTD_pocao from 1 to 0. The
        // counter text must follow, and the heart particle is gone 90 steps later.
        cena.hud.pocao();
        cena.rodar(1);
        Assert.Equal(3, cena.heroi.vida_atual);
        Assert.Equal(0, cena.hud.QTD_pocao);
        Assert.Equal("0", cena.hud.contador_pocao_hud.text);
        Assert.False(cena.hud.life_pocao.activeSelf);
        Assert.True(cena.hud.particula_coracao.activeSelf);
        cena.rodar(90);
        Assert.False(cena.hud.particula_coracao.activeSelf);
    }

    /// <summary>
    /// Builds a door tagged "porta" that asks for chave_porta keys, plus a separate porta_chave
    /// collider at (0,0,3). Tests place the door at the player's position so that E reaches it.
    /// </summary>
    static grade_chave porta(int chave_porta, Vector3 posicao)
    {
        var porta = Cena.criar("grade", "porta", posicao, typeof(grade_chave), typeof(BoxCollider), typeof(AudioSource), typeof(Animator)).GetComponent<grade_chave>();
        porta.chave_porta = chave_porta;
        porta.porta_chave = Cena.criar("porta_chave", "Untagged", new Vector3(0, 0, 3), typeof(BoxCollider));
        return porta;
    }

    [Fact]
    public void porta_abre_com_as_chaves_que_pede()
    {
        var cena = teclado();
        cena.tirar_do_bau("Chave");
        Assert.Equal("1", cena.hud.contador_chave_hud.text);
        cena.andar(60);
        // The door asks for 2 keys while the hero holds 1, so E must leave it shut with its
        // porta_chave collider still on.
        var fechada = porta(2, cena.player.transform.position);
        cena.rodar(1);
        cena.apertar(KeyCode.E);
        Assert.False(fechada.ativa_abrir);
        Assert.True(fechada.porta_chave.GetComponent<BoxCollider>().enabled);

        // A door asking for 1 key opens: its porta_chave collider turns off and chave drops from 1
        // to 0, with the HUD text showing "0".
        var aberta = porta(1, cena.player.transform.position);
        cena.rodar(1);
        cena.apertar(KeyCode.E);
        Assert.False(aberta.porta_chave.GetComponent<BoxCollider>().enabled);
        Assert.Equal(0, cena.heroi.chave);
        Assert.Equal("0", cena.hud.contador_chave_hud.text);
    }

    [Fact]
    public void agua_da_vida_cura_e_enche_as_pocoes()
    {
        var cena = teclado();
        cena.tirar_do_bau("pocao");
        // The one potion is drunk first, so QTD_pocao is 0. The water must then refill it to 1,
        // heal vida_atual from 1 to 3 and remove the "Agua_life" object.
        cena.hud.pocao();
        cena.heroi.vida_atual = 1;
        cena.andar(60);
        cena.pegar("Agua_life");
        Assert.Equal(3, cena.heroi.vida_atual);
        Assert.Equal(1, cena.hud.QTD_pocao);
        Assert.Null(GameObject.Find("Agua_life"));
    }

    [Fact]
    public void espada_pega_e_golpeia_por_meio_segundo()
    {
        var cena = teclado();
        // Without the sword, the attack button must not show espada_ataque.
        cena.hud.mobile_ataque();
        cena.rodar(5);
        Assert.False(cena.heroi.espada_ataque.activeSelf);

        cena.pegar("espada_player");
        Assert.Null(GameObject.Find("espada_player"));
        Assert.True(cena.heroi.espada.activeSelf && imagem("Arma_Espada_HUD") && cena.hud.botao_espada.activeSelf);
        // With the sword, an attack swaps espada for espada_ataque, and 30 steps later the swap is
        // reversed.
        cena.hud.mobile_ataque();
        cena.rodar(1);
        Assert.True(cena.heroi.espada_ataque.activeSelf);
        Assert.False(cena.heroi.espada.activeSelf);
        cena.rodar(30);
        Assert.False(cena.heroi.espada_ataque.activeSelf);
        Assert.True(cena.heroi.espada.activeSelf);

        // With the shield raised, the attack button must not start a sword swing.
        cena.pegar("escudo_bau");
        cena.hud.mobile_defesa();
        cena.rodar(1);
        cena.hud.mobile_ataque();
        cena.rodar(5);
        Assert.False(cena.heroi.espada_ataque.activeSelf);
    }

    [Fact]
    public void tocha_acende_no_braseiro_e_apaga_sozinha()
    {
        var cena = teclado();
        // Lighting the torch drops velocidade to 1.5. After 300 steps tempo_tocha is 0.5 and
        // matches the fill of the "tempo_tocha" image.
        cena.acender_tocha();
        Assert.True(cena.heroi.fogo.activeSelf && cena.heroi.tocha.activeSelf);
        Assert.False(cena.heroi.tocha_costas.activeSelf);
        Assert.Equal(1.5f, cena.heroi.velocidade);
        cena.rodar(300);
        Assert.Equal(0.5f, cena.heroi.tempo_tocha, 0.01);
        Assert.Equal(cena.heroi.tempo_tocha, GameObject.Find("tempo_tocha").GetComponent<Image>().fillAmount, 0.01);

        // By 610 steps in total the torch is out, it is back on the hero's back, and velocidade is
        // 2.5 again.
        cena.rodar(310);
        Assert.False(cena.heroi.fogo.activeSelf || cena.heroi.tocha.activeSelf);
        Assert.True(cena.heroi.tocha_costas.activeSelf);
        Assert.Equal(2.5f, cena.heroi.velocidade);

        // The HUD's weapon button lights it as E does.
        cena.hud.botao_armas();
        cena.rodar(1);
        Assert.True(cena.heroi.fogo.activeSelf);
    }

    [Fact]
    public void escudo_levanta_e_abaixa()
    {
        var cena = teclado();
        cena.pegar("escudo_bau");
        // Raising the shield drops velocidade from 2.5 to 1.5, and movile_desativa_defesa restores
        // 2.5.
        cena.hud.mobile_defesa();
        cena.rodar(1);
        Assert.True(cena.heroi.ativa_defesa);
        Assert.Equal(1.5f, cena.heroi.velocidade);
        cena.hud.movile_desativa_defesa();
        cena.rodar(1);
        Assert.False(cena.heroi.ativa_defesa);
        Assert.Equal(2.5f, cena.heroi.velocidade);
    }

    [Fact]
    public void carrega_uma_caixa_com_o_botao_do_mouse()
    {
        var cena = teclado();
        cena.pegar("espada_player");
        // The box sits at z 0.8, in reach of the forward input applied while mouse button 0 is
        // held.
        var caixa = Cena.criar("caixa", "caixas", new Vector3(0, 0, 0.8f), typeof(BoxCollider));
        cena.rodar(1);
        Input.SetMouseButton(0, true);
        Input.SetAxis("Vertical", 1);
        cena.rodar(30);
        Assert.True(cena.heroi.objeto_pego);
        // The box takes the place of "objeto" before the hero's step of that frame.
        Assert.True(Vector3.Distance(cena.objeto.transform.position, caixa.transform.position) < 0.05f);
        // While a box is carried, the attack button must not swing the sword.
        cena.hud.mobile_ataque();
        cena.rodar(1);
        Assert.False(cena.heroi.espada_ataque.activeSelf);

        Input.SetMouseButton(0, false);
        cena.rodar(1);
        // The position is read one step after the button is released, and the box must not move
        // over the next 30 steps.
        var largada = caixa.transform.position;
        cena.rodar(30);
        Assert.False(cena.heroi.objeto_pego);
        Assert.Equal(largada, caixa.transform.position);
    }

    [Fact]
    public void q_e_r_ficam_entre_1_e_o_limite()
    {
        var cena = teclado();
        cena.pegar("tocha_player");
        // With a single item, one R and two Q presses must leave objetos at 1, so the selection
        // stays between 1 and the limit.
        cena.apertar(KeyCode.R);
        Assert.Equal(1, cena.heroi.objetos);
        cena.apertar(KeyCode.Q);
        cena.apertar(KeyCode.Q);
        Assert.Equal(1, cena.heroi.objetos);
    }

    [Fact]
    public void animacao_de_interagir_segura_o_heroi()
    {
        var cena = teclado();
        Cena.novo_bau(Vector3.zero, "pocao");
        cena.rodar(1);
        // E is held at a chest together with forward input. The player's z must still be 0 after
        // 55 steps and past 0.5 after 30 more.
        Input.SetKey(KeyCode.E, true);
        Input.SetAxis("Vertical", 1);
        cena.rodar(55);
        Assert.Equal(0, cena.player.transform.position.z, 0.001);
        cena.rodar(30);
        Assert.True(cena.player.transform.position.z > 0.5f);
    }
}
