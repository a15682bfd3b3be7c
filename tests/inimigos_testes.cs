/*
 * Tests for the enemies Fantasma, Verme, gosma and morcego, for boss_aranha and its shots, and for
 * sistema_som_boss. inimigo<T> builds each enemy with a NavMeshAgent, AudioSource and BoxCollider
 * plus a child holding the Animator, and per-enemy builders wire patrol markers and parts into the
 * script's fields. Tests place the hero by setting its position across the chase and attack ranges
 * and read Estado_atual, positions, scale and the hero's lives.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;
using static ajuda;

public class inimigos_testes
{
    static T inimigo<T>(string nome, Vector3 posicao) where T : MonoBehaviour
    {
        var inimigo = Cena.criar(nome, "Untagged", posicao, typeof(T), typeof(NavMeshAgent), typeof(AudioSource), typeof(BoxCollider));
        // The Animator sits on a child named visual, not on the enemy object.
        var visual = Cena.criar("visual", "Untagged", posicao, typeof(Animator));
        visual.transform.parent = inimigo.transform;
        return inimigo.GetComponent<T>();
    }

    static GameObject ponto(int i, float x, float z) => Cena.criar("ponto" + i, "Untagged", new Vector3(x, 0, z), typeof(BoxCollider));

    static Fantasma novo_fantasma(Vector3 posicao)
    {
        var fantasma = inimigo<Fantasma>("fantasma", posicao);
        fantasma.ponto1 = ponto(1, 10, 0);
        fantasma.ponto2 = ponto(2, 10, 4);
        fantasma.ponto3 = ponto(3, 14, 4);
        fantasma.ponto4 = ponto(4, 14, 0);
        return fantasma;
    }

    [Fact]
    public void fantasma_flutua_persegue_e_ataca()
    {
        var cena = teclado();
        var fantasma = novo_fantasma(new Vector3(10, 0, 0));
        // One frame in, destino is ponto2; fourteen seconds later destino_old is ponto1 and
        // destino ponto2 again.
        cena.rodar(1);
        Assert.Same(fantasma.ponto2, fantasma.destino);
        cena.rodar(14 * 60);
        Assert.Same(fantasma.ponto1, fantasma.destino_old);
        Assert.Same(fantasma.ponto2, fantasma.destino);

        // The ghost chases at 2.5 and is back to floating at 4.1.
        cena.player.transform.position = fantasma.transform.position + new Vector3(-2.5f, 0, 0);
        cena.rodar(1);
        Assert.Equal(Fantasma.Estado_fantasma.perseguindo, fantasma.Estado_atual);
        cena.player.transform.position = fantasma.transform.position + new Vector3(-4.1f, 0, 0);
        cena.rodar(1);
        Assert.Equal(Fantasma.Estado_fantasma.flutuando, fantasma.Estado_atual);

        // Once attacking, the blow lands between 115 and 125 frames later, leaves the hero
        // invincible and returns the ghost to floating.
        cena.player.transform.position = fantasma.transform.position + new Vector3(-2, 0, 0);
        while (fantasma.Estado_atual != Fantasma.Estado_fantasma.atacando) cena.rodar(1);
        cena.rodar(115);
        Assert.Equal(3, cena.heroi.vida_atual);
        cena.rodar(10);
        Assert.Equal(2, cena.heroi.vida_atual);
        Assert.True(cena.heroi.desativa_dano);
        Assert.Equal(Fantasma.Estado_fantasma.flutuando, fantasma.Estado_atual);
    }

    [Fact]
    public void fantasma_morre_no_fogo_e_renasce_no_ultimo_ponto()
    {
        var cena = teclado();
        cena.acender_tocha();
        cena.rodar(50);
        // A lit torch and a ghost 2.5 away put it in morrendo within 40 frames.
        var fantasma = novo_fantasma(new Vector3(2.5f, 0, 0));
        cena.rodar(40);
        Assert.Equal(Fantasma.Estado_fantasma.morrendo, fantasma.Estado_atual);
        cena.rodar(120);
        // 120 frames later it is reborn at ponto1 with scale 0, still at width 0 after 90 more,
        // and at full scale and floating 150 frames after that.
        Assert.Equal(Fantasma.Estado_fantasma.renascendo, fantasma.Estado_atual);
        Assert.Equal(Vector3.zero, fantasma.transform.localScale);
        Assert.Equal(fantasma.ponto1.transform.position, fantasma.transform.position);
        cena.rodar(90);
        Assert.Equal(0, fantasma.transform.localScale.x);
        cena.rodar(150);
        Assert.Equal(new Vector3(1, 1, 1), fantasma.transform.localScale);
        Assert.Equal(Fantasma.Estado_fantasma.flutuando, fantasma.Estado_atual);
    }

    static Verme novo_verme(Vector3 posicao)
    {
        var verme = inimigo<Verme>("verme", posicao);
        verme.ponto1 = ponto(1, posicao.x, posicao.z);
        verme.ponto2 = ponto(2, posicao.x + 4, posicao.z);
        verme.particula_fumaca = Cena.criar("fumaca", "Untagged", posicao);
        return verme;
    }

    [Fact]
    public void verme_patrulha_persegue_ataca_e_nao_fere_quem_defende()
    {
        var cena = teclado();
        var verme = novo_verme(new Vector3(10, 0, 0));
        cena.rodar(1);
        Assert.Same(verme.ponto2, verme.destino);
        cena.rodar(200);
        Assert.Same(verme.ponto1, verme.destino);

        // The worm chases at 2.8 and returns to patrol at 4.1.
        cena.player.transform.position = verme.transform.position + new Vector3(0, 0, -2.8f);
        cena.rodar(1);
        Assert.Equal(Verme.Estado_verme.perseguindo, verme.Estado_atual);
        cena.player.transform.position = verme.transform.position + new Vector3(0, 0, -4.1f);
        cena.rodar(1);
        Assert.Equal(Verme.Estado_verme.patrulha, verme.Estado_atual);

        cena.player.transform.position = verme.transform.position + new Vector3(0, 0, -1);
        while (verme.Estado_atual != Verme.Estado_verme.atacando) cena.rodar(1);
        // The bite lands within 61 frames of the attack starting.
        cena.rodar(61);
        Assert.Equal(2, cena.heroi.vida_atual);

        cena = teclado();
        cena.pegar("escudo_bau");
        cena.hud.mobile_defesa();
        // The shield is raised before the worm appears 2 ahead, and two seconds of its attacks
        // cost no life.
        verme = novo_verme(new Vector3(0, 0, 2));
        cena.rodar(120);
        Assert.Equal(3, cena.heroi.vida_atual);
    }

    [Fact]
    public void verme_morre_na_espada_e_renasce_onde_morreu()
    {
        var cena = teclado();
        cena.pegar("espada_player");
        // The worm 1.5 ahead is in sword reach: one blow puts it in morrendo within two frames.
        var verme = novo_verme(new Vector3(0, 0, 1.5f));
        cena.hud.mobile_ataque();
        cena.rodar(2);
        Assert.Equal(Verme.Estado_verme.morrendo, verme.Estado_atual);
        var onde = verme.transform.position;
        // It is reborn where it died, not at a patrol marker, and returns to patrol at full scale.
        cena.rodar(200);
        Assert.Equal(Verme.Estado_verme.renascendo, verme.Estado_atual);
        while (verme.Estado_atual != Verme.Estado_verme.patrulha) cena.rodar(1);
        Assert.Equal(new Vector3(1, 1, 1), verme.transform.localScale);
        Assert.Equal(onde, verme.transform.position);
    }

    static gosma nova_gosma(Vector3 posicao)
    {
        var gosma = inimigo<gosma>("goop", posicao);
        gosma.ponto1 = ponto(1, posicao.x, posicao.z);
        gosma.ponto2 = ponto(2, posicao.x + 3, posicao.z);
        gosma.ponto3 = ponto(3, posicao.x + 3, posicao.z + 3);
        gosma.ponto4 = ponto(4, posicao.x, posicao.z + 3);
        gosma.ponto5 = ponto(5, posicao.x - 2, posicao.z + 2);
        // renascer at (20,0,20) is where the slime reappears after dying in the gradil test.
        gosma.renascer = Cena.criar("renascer", "Untagged", new Vector3(20, 0, 20));
        // Both trail pieces are tagged gosma_chao, the tag that costs the hero a life in the hero
        // tests.
        gosma.gosma1 = Cena.criar("gosma1", "gosma_chao", posicao, typeof(BoxCollider));
        gosma.gosma2 = Cena.criar("gosma2", "gosma_chao", posicao, typeof(BoxCollider));
        gosma.morre_gosma2 = gosma.ativa_gosma1 = true;
        return gosma;
    }

    [Fact]
    public void gosma_rasteja_deixa_rastro_persegue_e_morde()
    {
        var cena = teclado();
        var gosma = nova_gosma(new Vector3(10, 0, 0));
        cena.rodar(1);
        Assert.Equal(new Vector3(10, -0.5f, 0), gosma.gosma1.transform.position);
        // Every half second the other piece is laid where the slime is.
        cena.rodar(45);
        // At frame 46 gosma2 lies at 10.5 with gosma1 still at 10, and by frame 76 gosma1 has
        // moved to 11: the slime crawls about one unit a second and the pieces leapfrog.
        Assert.Equal(10.5f, gosma.gosma2.transform.position.x, 0.05);
        Assert.Equal(10, gosma.gosma1.transform.position.x);
        cena.rodar(30);
        Assert.Equal(11, gosma.gosma1.transform.position.x, 0.05);
        Assert.Equal(-0.5f, gosma.gosma1.transform.position.y);
        cena.rodar(19 * 60);
        // About twenty seconds on, the five-marker loop has it leaving ponto1 again.
        Assert.Same(gosma.ponto1, gosma.destino_old);

        // The slime chases at 2.8 and is back to crawling at 5.1.
        cena.player.transform.position = gosma.transform.position + new Vector3(0, 0, -2.8f);
        cena.rodar(1);
        Assert.Equal(gosma.Estado_gosma.perseguindo, gosma.Estado_atual);
        cena.player.transform.position = gosma.transform.position + new Vector3(0, 0, -5.1f);
        cena.rodar(1);
        Assert.Equal(gosma.Estado_gosma.rastejando, gosma.Estado_atual);

        cena.player.transform.position = gosma.transform.position + new Vector3(0, 0, -1);
        while (gosma.Estado_atual != gosma.Estado_gosma.atacando) cena.rodar(1);
        // The bite lands within 19 frames of the attack.
        cena.rodar(19);
        Assert.Equal(2, cena.heroi.vida_atual);
    }

    [Fact]
    public void gosma_mede_a_distancia_de_si_mesma()
    {
        var cena = teclado();
        nova_gosma(new Vector3(30, 0, 30));
        // The far slime keeps the name goop and the near one takes goop (1); the near one must
        // still chase the hero 2.5 away, so its distance counts from its own position.
        var perto = nova_gosma(new Vector3(0, 0, 2.5f));
        perto.gameObject.name = "goop (1)";
        cena.rodar(30);
        Assert.Equal(gosma.Estado_gosma.perseguindo, perto.Estado_atual);
    }

    [Fact]
    public void gosma_morre_no_gradil_e_renasce()
    {
        var cena = teclado();
        var gosma = nova_gosma(new Vector3(10, 0, 0));
        // A gradil-tagged object on the slime kills it in one frame; 90 frames later it is at
        // renascer, and back to full scale and crawling 300 frames after that.
        Cena.criar("gradil", "gradil", new Vector3(10, 0, 0), typeof(BoxCollider));
        cena.rodar(1);
        Assert.Equal(gosma.Estado_gosma.morrendo, gosma.Estado_atual);
        cena.rodar(90);
        Assert.Equal(gosma.renascer.transform.position, gosma.transform.position);
        cena.rodar(300);
        Assert.Equal(new Vector3(1, 1, 1), gosma.transform.localScale);
        Assert.Equal(gosma.Estado_gosma.rastejando, gosma.Estado_atual);
    }

    [Fact]
    public void morcego_voa_entre_dois_pontos_e_fere_no_toque()
    {
        var cena = teclado();
        var morcego = inimigo<morcego>("morcego", new Vector3(4, 0, 0));
        morcego.ponto1 = ponto(1, 4, 0);
        morcego.ponto2 = ponto(2, -4, 0);
        // The bat holds at ponto1 with y rotation 180 for 60 frames, has cost the hero a life by
        // frame 200, and by frame 360 has turned to 0 with ativa_anima set.
        cena.rodar(60);
        Assert.Equal(new Vector3(4, 0, 0), morcego.transform.position);
        Assert.Equal(180, morcego.transform.eulerAngles.y, 0.1);
        cena.rodar(140);
        Assert.Equal(2, cena.heroi.vida_atual);
        cena.rodar(160);
        Assert.True(morcego.ativa_anima);
        Assert.Equal(0, morcego.transform.eulerAngles.y, 0.1);
        Assert.Equal(2, cena.heroi.vida_atual);
    }

    static boss_aranha nova_aranha(Cena cena, Vector3 posicao)
    {
        var aranha = inimigo<boss_aranha>("aranha", posicao);
        aranha.jogador = cena.player;
        Cena.criar("boca_aranha", "Untagged", posicao + new Vector3(0, 1, 0.5f)).transform.parent = aranha.transform;
        aranha.hud_boss = Cena.criar("hud_boss", "Untagged", Vector3.zero);
        // Its fillAmount is vida/3, so 2/3 after the first hit.
        Cena.criar("life_aranha", "Untagged", Vector3.zero, typeof(Image)).transform.parent = aranha.hud_boss.transform;
        aranha.hud_boss.SetActive(false);
        aranha.agradecimento = Cena.criar("agradecimento", "Untagged", Vector3.zero);
        aranha.agradecimento.SetActive(false);
        aranha.sono = Cena.criar("sono", "Untagged", posicao);
        // The gate's model lies on its back, so rising in the world is rising along its own z.
        var grades = Cena.criar("grades_boss", "Untagged", new Vector3(0, 0, -6));
        grades.transform.rotation = Quaternion.Euler(-90, 0, 0);
        aranha.grade_boss1 = Cena.criar("grade_boss1", "Untagged", Vector3.zero, typeof(AudioSource));
        aranha.grade_boss1.transform.parent = grades.transform;
        aranha.grade_boss1.transform.localPosition = new Vector3(0, 0, -4);
        // A 100 by 100 floor with its top at y = -0.5 + 0.5 = 0 gives the bomb somewhere to land.
        Cena.criar("chao", "Untagged", new Vector3(0, -0.5f, 0), typeof(BoxCollider)).GetComponent<BoxCollider>().size = new Vector3(100, 1, 100);

        var moldes = Cena.criar("moldes", "Untagged", Vector3.zero);
        // moldes is inactive, so the shot and bomb templates under it stay out of play; the boss's
        // copies show up as tiro(Clone) and bomba(Clone).
        moldes.SetActive(false);
        aranha.tiro = Cena.criar("tiro", "Untagged", Vector3.zero, typeof(tiro_aranha), typeof(Rigidbody), typeof(BoxCollider));
        aranha.tiro.GetComponent<Rigidbody>().useGravity = false;
        aranha.bomba = Cena.criar("bomba", "Untagged", Vector3.zero, typeof(bomba_aranha), typeof(Rigidbody), typeof(BoxCollider));
        var bomba = aranha.bomba.GetComponent<bomba_aranha>();
        bomba.tiro = Cena.criar("voando", "Untagged", Vector3.zero);
        // pousada starts inactive and is shown once the bomb has landed.
        bomba.bomba = Cena.criar("pousada", "Untagged", Vector3.zero);
        bomba.bomba.SetActive(false);
        bomba.tiro.transform.parent = bomba.bomba.transform.parent = aranha.bomba.transform;
        aranha.tiro.transform.parent = aranha.bomba.transform.parent = moldes.transform;
        return aranha;
    }

    static void esperar(Cena cena, boss_aranha aranha, boss_aranha.Estado_aranha estado)
    {
        // Gives up after 3000 frames, and the assert then fails with the state reached.
        for (int i = 0; i < 3000 && aranha.Estado_atual != estado; i++) cena.rodar(1);
        Assert.Equal(estado, aranha.Estado_atual);
    }

    static void golpear(Cena cena)
    {
        cena.hud.mobile_ataque();
        cena.rodar(2);
    }

    [Fact]
    public void aranha_luta_ate_morrer()
    {
        var cena = teclado();
        // With 20 lives the hero lasts the whole fight: 19, 14 and 7 are the counts checked at its
        // stages.
        cena.heroi.vida_max = cena.heroi.vida_atual = 20;
        cena.pegar("espada_player");
        var aranha = nova_aranha(cena, new Vector3(0, 0, 4));
        cena.rodar(1);
        var vida_aranha = GameObject.Find("life_aranha");
        Assert.Equal(boss_aranha.Estado_aranha.perseguindo, aranha.Estado_atual);
        Assert.True(aranha.hud_boss.activeSelf);
        esperar(cena, aranha, boss_aranha.Estado_aranha.idle);
        Assert.Equal(19, cena.heroi.vida_atual);
        cena.rodar(1);
        Assert.True(aranha.sono.activeSelf);
        // While the boss rests in idle its sono object shows and grade_boss1 has risen from local
        // z=-4 past -2.5.
        Assert.True(aranha.grade_boss1.transform.localPosition.z > -2.5f);

        golpear(cena);
        // The first blow in idle drops vida from 3 to 2 and the fill to 2/3, then the boss goes
        // through dano, raiva and atirando_teia.
        Assert.Equal(2, aranha.vida);
        Assert.Equal(2 / 3f, vida_aranha.GetComponent<Image>().fillAmount, 0.001);
        Assert.Equal(boss_aranha.Estado_aranha.dano, aranha.Estado_atual);
        esperar(cena, aranha, boss_aranha.Estado_aranha.raiva);
        esperar(cena, aranha, boss_aranha.Estado_aranha.atirando_teia);
        cena.rodar(73);
        var tiro = GameObject.Find("tiro(Clone)").GetComponent<Rigidbody>();
        // Each web shot flies along the boss's forward at 10 units a second.
        Assert.Equal(aranha.transform.forward * 10, tiro.velocity);
        esperar(cena, aranha, boss_aranha.Estado_aranha.perseguindo);
        cena.rodar(2);
        Assert.Equal(14, cena.heroi.vida_atual);
        esperar(cena, aranha, boss_aranha.Estado_aranha.idle);

        golpear(cena);
        esperar(cena, aranha, boss_aranha.Estado_aranha.atirando_bomba);
        cena.rodar(200);
        var bomba = GameObject.Find("bomba(Clone)");
        // A landed bomb turns kinematic, shows pousada and stays where it landed through the next
        // web phase.
        Assert.True(bomba.GetComponent<Rigidbody>().isKinematic);
        Assert.True(bomba.GetComponent<bomba_aranha>().bomba.activeSelf);
        var pousou = bomba.transform.position;
        esperar(cena, aranha, boss_aranha.Estado_aranha.atirando_teia);
        Assert.Equal(pousou, bomba.transform.position);
        esperar(cena, aranha, boss_aranha.Estado_aranha.idle);
        Assert.Equal(7, cena.heroi.vida_atual);

        golpear(cena);
        // The third blow kills it at once; the boss HUD is still shown 148 frames on and gone by
        // 208, when agradecimento shows and the gate is below its start.
        Assert.Equal(boss_aranha.Estado_aranha.morte, aranha.Estado_atual);
        cena.rodar(148);
        Assert.True(aranha.hud_boss.activeSelf);
        cena.rodar(60);
        Assert.False(aranha.hud_boss.activeSelf);
        Assert.True(aranha.agradecimento.activeSelf);
        Assert.True(aranha.grade_boss1.transform.localPosition.z < -4);
        cena.rodar(20 * 60);
        Assert.Null(GameObject.Find("bomba(Clone)"));

        // A shot that has gone more than 10 from the hero is removed.
        Cena.criar("tiro", "Untagged", new Vector3(0, 0, 11), typeof(tiro_aranha));
        cena.rodar(1);
        Assert.Null(GameObject.Find("tiro"));
    }

    [Fact]
    public void musica_da_fase_e_depois_do_chefe()
    {
        var cena = teclado();
        var aranha = nova_aranha(cena, new Vector3(0, 0, 8));
        // The music starts on the fase clip; walking towards the boss at z=8 sets entrar within 90
        // frames and switches to the boss clip, which stays.
        var musica = Cena.criar("musica", "Untagged", Vector3.zero, typeof(sistema_som_boss), typeof(AudioSource)).GetComponent<sistema_som_boss>();
        musica.aranha_boss = aranha.gameObject;
        musica.fase = new AudioClip("fase");
        musica.boss = new AudioClip("boss");
        var som = musica.GetComponent<AudioSource>();
        cena.rodar(1);
        Assert.Same(musica.fase, som.clip);
        Assert.True(som.isPlaying);
        Input.SetAxis("Vertical", 1);
        cena.rodar(90);
        Assert.True(aranha.entrar);
        Assert.Same(musica.boss, som.clip);
        Assert.True(som.isPlaying);
        cena.rodar(60);
        Assert.Same(musica.boss, som.clip);
    }

    [Fact]
    public void aranha_nao_sofre_dano_fora_do_descanso()
    {
        var cena = teclado();
        cena.pegar("espada_player");
        // While not in idle the boss takes no sword damage: vida stays at 3.
        var aranha = nova_aranha(cena, new Vector3(0, 0, 2.5f));
        golpear(cena);
        cena.rodar(40);
        Assert.Equal(3, aranha.vida);
    }

    [Fact]
    public void inimigos_esperam_na_pausa_e_fora_o_chefe_na_camera()
    {
        var cena = teclado();
        var fantasma = novo_fantasma(new Vector3(10, 0, 0));
        cena.player.transform.position = new Vector3(9.5f, 0, 0);
        cena.rodar(60);
        // The ghost 0.5 away is attacking; paused for 180 frames it lands no blow, and after
        // Continue it hits within 120 frames.
        Assert.Equal(Fantasma.Estado_fantasma.atacando, fantasma.Estado_atual);
        cena.apertar(KeyCode.Escape);
        cena.rodar(180);
        Assert.Equal(3, cena.heroi.vida_atual);
        cena.hud.Continue();
        cena.rodar(120);
        Assert.Equal(2, cena.heroi.vida_atual);

        cena = teclado();
        // A count of 2 starts the camera move; meanwhile the ghost 2 away keeps floating, while
        // the boss still reaches idle and the hero is down to 2 lives.
        fase_testes.novas_grades().alavanca_virada = 2;
        fantasma = novo_fantasma(new Vector3(2, 0, 0));
        var aranha = nova_aranha(cena, new Vector3(-3, 0, 0));
        cena.rodar(90);
        Assert.True(cena.camera.ativa_lerp);
        Assert.Equal(Fantasma.Estado_fantasma.flutuando, fantasma.Estado_atual);
        Assert.Equal(boss_aranha.Estado_aranha.idle, aranha.Estado_atual);
        Assert.Equal(2, cena.heroi.vida_atual);
    }
}
