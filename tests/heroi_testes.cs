/*
 * Tests for the hero: walking by keyboard and on-screen stick, the camera rig that follows,
 * hearts, damage with its invincibility window and game over, fireballs against the shield, pause,
 * map and quitting. Each test builds a scene with teclado or Cena.nova, sets axes, keys, mouse or
 * touches through Input, runs frames and reads the hero's fields, HUD objects and transforms.
 * cena.rodar returns false once the game has ended, which the game-over and quit tests check.
 */
using UnityEngine;
using Xunit;
using static ajuda;

public class heroi_testes
{
    [Fact]
    public void anda_com_o_teclado_e_olha_para_onde_anda()
    {
        var cena = teclado();
        Input.SetAxis("Vertical", 1);
        cena.rodar(60);
        // 60 frames of full Vertical move 2.5 along z, so walking speed is 2.5 units a second.
        Assert.Equal(2.5f, cena.player.transform.position.z, 0.05);
        Assert.Equal(0, cena.player.transform.position.x, 0.01);
        Assert.Equal(2.5f, cena.player.GetComponent<CharacterController>().velocity.magnitude, 0.05);

        // Diagonal input is damped by 0.7 on each axis.
        Input.SetAxis("Horizontal", 1);
        cena.rodar(60);
        // x gains 2.5 x 0.7 = 1.75 and z the same on top of its 2.5, and the hero faces 45 degrees
        // between the axes.
        Assert.Equal(2.5f * 0.7f, cena.player.transform.position.x, 0.05);
        Assert.Equal(2.5f + 2.5f * 0.7f, cena.player.transform.position.z, 0.05);
        Assert.Equal(45, cena.player.transform.eulerAngles.y, 0.5);

        // The axes are the marker's own: with the view turned 30 degrees, Horizontal walks along its forward.
        cena = teclado();
        cena.marcador.transform.rotation = Quaternion.Euler(0, 30, 0);
        Input.SetAxis("Horizontal", 1);
        cena.rodar(60);
        // Forward at 30 degrees is (sin 30, 0, cos 30), so the hero ends near (1.25, 0, 2.17).
        Assert.True(Vector3.Distance(cena.marcador.transform.forward * 2.5f, cena.player.transform.position) < 0.05f);
    }

    [Fact]
    public void coracao_da_uma_vida_ate_vida_max()
    {
        var cena = teclado();
        cena.heroi.vida_atual = 2;
        var coracao = Cena.criar("coracao", "Untagged", Vector3.zero, typeof(BoxCollider));
        cena.rodar(1);
        Assert.Equal(3, cena.heroi.vida_atual);
        // coracoes_acesos counts the lit heart icons, which follow vida_atual.
        Assert.Equal(3, Cena.coracoes_acesos());
        Assert.False(coracao.activeSelf);

        // A heart taken at full life leaves vida_atual at 3.
        Cena.criar("coracao", "Untagged", Vector3.zero, typeof(BoxCollider));
        cena.rodar(2);
        Assert.Equal(3, cena.heroi.vida_atual);
        Assert.Equal(3, Cena.coracoes_acesos());
    }

    [Fact]
    public void anda_com_o_joystick_da_tela()
    {
        var cena = Cena.nova();
        cena.joystick.Click_start();
        // The pointer is 50 above the stick's centre at (150,150), half of the 100 the knob can
        // travel, hence the 0.5.
        Input.mousePosition = new Vector3(150, 200, 0);
        cena.rodar(62);
        // Above the centre: facing z, 0.5 x 2.5 a second for the 60 frames after the stick settled.
        Assert.Equal(0, cena.player.transform.position.x, 0.01);
        Assert.Equal(1.25f, cena.player.transform.position.z, 0.05);
        Assert.Equal(360, cena.joystick.ang_z, 0.05);

        Input.mousePosition = new Vector3(150, 600, 0);
        cena.rodar(1);
        // A pointer 450 above still leaves the knob at y=250, 100 from the centre.
        Assert.Equal(250, cena.joy_image.transform.position.y);

        // A touch takes the place of the mouse: right of the centre turns the hero to x.
        Input.SetTouches(new Vector2(250, 150));
        cena.rodar(30);
        Assert.Equal(90, cena.player.transform.eulerAngles.y, 0.05);

        // Releasing stops the hero within two frames and puts the knob back at the centre.
        cena.joystick.Click_solta();
        cena.rodar(2);
        var parado = cena.player.transform.position;
        cena.rodar(10);
        Assert.Equal(parado, cena.player.transform.position);
        Assert.Equal(new Vector3(150, 150, 0), cena.joy_image.transform.position);
    }

    [Fact]
    public void camera_segue_o_heroi()
    {
        var cena = teclado();
        Input.SetAxis("Horizontal", 1);
        cena.rodar(30);
        var heroi = cena.player.transform.position;
        Assert.True(heroi.x > 1);
        Assert.Equal(heroi, cena.segue_player.transform.position);
        // segue_player sits on the hero and the main camera keeps an offset of 5 up and 5 towards
        // -z.
        Assert.Equal(heroi + new Vector3(0, 5, -5), cena.main_camera.transform.position);
    }

    [Fact]
    public void dano_invencibilidade_e_game_over()
    {
        var cena = teclado();
        Cena.criar("gosma", "gosma_chao", Vector3.zero, typeof(BoxCollider));
        // gosma_chao costs one life, sets desativa_dano and hides dano_player, which is shown
        // again 15 frames on.
        cena.rodar(1);
        Assert.Equal(2, cena.heroi.vida_atual);
        Assert.Equal(2, Cena.coracoes_acesos());
        Assert.True(cena.heroi.desativa_dano);
        Assert.False(cena.heroi.dano_player.activeSelf);
        cena.rodar(15);
        Assert.True(cena.heroi.dano_player.activeSelf);

        // A touch while invincible costs nothing.
        Cena.criar("gosma", "gosma_chao", Vector3.zero, typeof(BoxCollider));
        cena.rodar(110);
        Assert.Equal(2, cena.heroi.vida_atual);
        Assert.True(cena.heroi.desativa_dano);
        // Invincibility ends between about 125 and 145 frames after the hit, with dano_player
        // shown.
        cena.rodar(20);
        Assert.False(cena.heroi.desativa_dano);
        Assert.True(cena.heroi.dano_player.activeSelf);

        cena.heroi.vida_atual = 1;
        // From one life the hit leaves no hearts lit and shows game_over; the game keeps running
        // through 290 more frames and has ended within the next 20.
        Cena.criar("gosma", "gosma_chao", Vector3.zero, typeof(BoxCollider));
        cena.rodar(1);
        Assert.Equal(0, Cena.coracoes_acesos());
        Assert.True(cena.heroi.game_over.activeSelf);
        Assert.True(cena.rodar(290));
        Assert.False(cena.rodar(20));
    }

    [Fact]
    public void pausa_e_continua()
    {
        var cena = teclado();
        var lamina = Cena.criar("laminas", "Untagged", new Vector3(5, 0, 5), typeof(laminas));
        lamina.GetComponent<laminas>().lamina = lamina;
        // While paused neither the hero nor the blades move, even with Vertical held.
        cena.apertar(KeyCode.Escape);
        Assert.True(cena.heroi.pause);
        Assert.True(cena.heroi.hud_pause.activeSelf);
        var onde = lamina.transform.position;
        Input.SetAxis("Vertical", 1);
        cena.rodar(30);
        Assert.Equal(Vector3.zero, cena.player.transform.position);
        Assert.Equal(onde, lamina.transform.position);

        cena.hud.Continue();
        cena.rodar(30);
        Assert.False(cena.heroi.pause);
        Assert.False(cena.heroi.hud_pause.activeSelf);
        Assert.True(cena.player.transform.position.z > 1);
        Assert.NotEqual(onde, lamina.transform.position);

        // mobile_pause also hides joystick_mobile, and Continue shows it again.
        cena.hud.mobile_pause();
        Assert.True(cena.heroi.pause);
        Assert.True(cena.heroi.hud_pause.activeSelf);
        Assert.False(cena.heroi.joystick_mobile.activeSelf);
        cena.hud.Continue();
        Assert.True(cena.heroi.joystick_mobile.activeSelf);
    }

    [Fact]
    public void mapa_com_tab_e_com_os_botoes()
    {
        var cena = teclado();
        // The map shows only while Tab is held; the HUD buttons open and close it with no frames
        // in between.
        Input.SetKey(KeyCode.Tab, true);
        cena.rodar(10);
        Assert.True(cena.heroi.mapa_grande.activeSelf && cena.heroi.mapa_game.activeSelf);
        Input.SetKey(KeyCode.Tab, false);
        cena.rodar(1);
        Assert.False(cena.heroi.mapa_grande.activeSelf || cena.heroi.mapa_game.activeSelf);

        cena.hud.botao_mapa();
        Assert.True(cena.heroi.mapa_grande.activeSelf && cena.heroi.mapa_game.activeSelf);
        cena.hud.botao_fecha_mapa();
        Assert.False(cena.heroi.mapa_grande.activeSelf || cena.heroi.mapa_game.activeSelf);
    }

    [Fact]
    public void sair_do_jogo()
    {
        var cena = teclado();
        cena.rodar(1);
        cena.hud.sair_game();
        Assert.False(cena.rodar(1));
    }

    [Fact]
    public void coracoes_para_0_e_para_7_vidas()
    {
        var cena = teclado();
        cena.heroi.vida_max = 7;
        cena.heroi.vida_atual = 7;
        cena.rodar(1);
        Assert.Equal(7, Cena.coracoes_acesos());
        // A vida_max of 7 lights 7 hearts; a negative vida_atual is raised to 0 and none stay lit.
        cena.heroi.vida_atual = -1;
        cena.rodar(1);
        Assert.Equal(0, cena.heroi.vida_atual);
        Assert.Equal(0, Cena.coracoes_acesos());
    }

    [Fact]
    public void bola_de_fogo_fere_so_quem_nao_defende_nem_esta_invencivel()
    {
        var cena = teclado();
        Cena.criar("bola", "bola_fogo", Vector3.zero, typeof(BoxCollider));
        cena.rodar(1);
        Assert.Equal(2, cena.heroi.vida_atual);
        // A second fireball during invincibility costs nothing, and with escudo_bau taken and
        // defence raised a fireball costs no life at all.
        Cena.criar("bola", "bola_fogo", Vector3.zero, typeof(BoxCollider));
        cena.rodar(1);
        Assert.Equal(2, cena.heroi.vida_atual);

        cena = teclado();
        cena.pegar("escudo_bau");
        cena.hud.mobile_defesa();
        cena.rodar(1);
        Cena.criar("bola", "bola_fogo", Vector3.zero, typeof(BoxCollider));
        cena.rodar(1);
        Assert.Equal(3, cena.heroi.vida_atual);
    }
}
