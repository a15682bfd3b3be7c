/*
 * Exercises the level's mechanisms and hazards: levers whose pulls and finished gate openings are
 * tallied in grade_porta.alavanca_virada, spikes, moving blades, the lion's fireball, webs that
 * slow and burn, and a vase that breaks into a drop. Builder methods create each object with
 * Cena.criar, add the components its script needs and fill its public fields. Each test starts
 * from teclado, advances frames with the ajuda helpers and reads positions, script fields and the
 * hero's lives.
 */
using UnityEngine;
using Xunit;
using static ajuda;

public class fase_testes
{
    static GameObject objeto(string nome, Vector3 posicao, params System.Type[] componentes) =>
        Cena.criar(nome, "Untagged", posicao, componentes);

    /// <summary>
    /// Internal because inimigos_testes reuses it to start a camera move.
    /// </summary>
    internal static grade_porta novas_grades()
    {
        var grades = objeto("grades", Vector3.zero, typeof(grade_porta)).GetComponent<grade_porta>();
        grades.grade_porta0 = objeto("grade0", new Vector3(0, 0, 20), typeof(AudioSource));
        grades.grade_porta1 = objeto("grade1", new Vector3(0, 0, 20), typeof(AudioSource));
        grades.grade_porta2 = objeto("grade2", new Vector3(0, 0, 20), typeof(AudioSource));
        grades.grade_porta3 = objeto("grade3", new Vector3(0, 0, 20), typeof(AudioSource));
        grades.particula0 = grades.particula1 = grades.particula2 = grades.particula3 = objeto("particula", Vector3.zero);
        return grades;
    }

    static alavanca nova_alavanca(Cena cena, grade_porta grades, float x)
    {
        var alavanca = Cena.criar("alavanca", "Alavanca", new Vector3(x, 0, 0), typeof(alavanca), typeof(BoxCollider), typeof(AudioSource), typeof(Animator)).GetComponent<alavanca>();
        alavanca.estatua = objeto("estatua", new Vector3(x, 0, 3), typeof(AudioSource));
        alavanca.Grade_porta = grades.gameObject;
        alavanca.maincamera = cena.main_camera;
        alavanca.destino = cena.pontoB;
        return alavanca;
    }

    // Walks to the lever two units on and pulls it.
    static void puxar(Cena cena)
    {
        // 48 frames at 2.5 units a second is 2.0 units, the spacing of the levers at x = 2, 4, 6
        // and 8.
        cena.andar(48);
        cena.apertar(KeyCode.E);
        cena.rodar(120);
    }

    [Fact]
    public void alavancas_abrem_as_grades_com_a_camera_indo_e_voltando()
    {
        var cena = teclado();
        var grades = novas_grades();
        var primeira = nova_alavanca(cena, grades, 2);
        for (int x = 4; x <= 8; x += 2) nova_alavanca(cena, grades, x);
        puxar(cena);
        // A pulled lever has its collider disabled, velocidade_rot at 90 and alavanca_virada
        // counted up to 1.
        Assert.False(primeira.GetComponent<BoxCollider>().enabled);
        Assert.Equal(90, primeira.velocidade_rot);
        Assert.Equal(1, grades.alavanca_virada);

        puxar(cena);
        // The second pull starts the camera move; while ativa_lerp is set, Horizontal input leaves
        // the hero where it was.
        Assert.True(cena.camera.ativa_lerp);
        Input.SetAxis("Horizontal", 1);
        var heroi = cena.player.transform.position;
        cena.rodar(120);
        Assert.Equal(heroi, cena.player.transform.position);
        Assert.True(Vector3.Distance(cena.main_camera.transform.position, cena.pontoB.transform.position) < 1.5f);
        cena.rodar(90);
        // After 90 more frames grade_porta0 is at -3.8 or lower and the count is 3: two pulls plus
        // one opening.
        Assert.True(grades.grade_porta0.transform.position.y <= -3.8f);
        Assert.Equal(3, grades.alavanca_virada);
        Input.SetAxis("Horizontal", 0);
        cena.rodar(240);
        Assert.False(cena.camera.ativa_lerp);
        Assert.True(Vector3.Distance(cena.main_camera.transform.position, cena.pontoA.transform.position) < 1.5f);

        puxar(cena);
        cena.rodar(300);
        // The tally rises by one per pull and one per opening: pull 3 gives 4 and the opening of
        // grade_porta1 gives 5, with no camera move this time.
        Assert.Equal(5, grades.alavanca_virada);
        Assert.True(grades.grade_porta1.transform.position.y <= -3.8f);
        Assert.False(cena.camera.ativa_lerp);
        puxar(cena);
        cena.rodar(240);
        // Four pulls plus three openings make 7, the last opening moving grade_porta2 and
        // grade_porta3 together.
        Assert.Equal(7, grades.alavanca_virada);
        Assert.True(grades.grade_porta3.transform.position.y <= -1 && grades.grade_porta2.transform.position.y <= -1);
        Assert.False(cena.camera.ativa_lerp);
    }

    [Fact]
    public void uma_alavanca_so_nao_abre_grade()
    {
        var cena = teclado();
        var grades = novas_grades();
        nova_alavanca(cena, grades, 2);
        puxar(cena);
        cena.rodar(300);
        // With a single lever the count stops at 1, no bar leaves y=0 and the camera stays put.
        Assert.Equal(1, grades.alavanca_virada);
        Assert.False(cena.camera.ativa_lerp);
        Assert.Equal(0, grades.grade_porta0.transform.position.y);
    }

    [Fact]
    public void ultimas_grades_tocam_o_som_ao_abrir()
    {
        var cena = teclado();
        var grades = novas_grades();
        // Raising bars 2 and 3 to y=9 and setting the count to 6 skips to the last opening; it
        // reaches 7 and grade_porta3's AudioSource plays.
        grades.grade_porta2.transform.position = grades.grade_porta3.transform.position = new Vector3(0, 9, 20);
        grades.alavanca_virada = 6;
        cena.rodar(360);
        Assert.Equal(7, grades.alavanca_virada);
        Assert.True(grades.grade_porta3.GetComponent<AudioSource>().isPlaying);
    }

    static espinhos novos_espinhos(Vector3 posicao)
    {
        var espinhos = objeto("espinhos", posicao, typeof(espinhos), typeof(BoxCollider), typeof(AudioSource)).GetComponent<espinhos>();
        espinhos.ponto1 = objeto("ponto1", posicao, typeof(BoxCollider));
        espinhos.ponto2 = objeto("ponto2", posicao + new Vector3(0, -3, 0), typeof(BoxCollider));
        return espinhos;
    }

    [Fact]
    public void espinhos_descem_esperam_e_sobem_e_ferem_uma_vez()
    {
        var cena = teclado();
        var espinhos = novos_espinhos(new Vector3(5, 0, 0));
        // At 60 frames a second: about one unit down per second to y=-1, below -2 after two
        // seconds, still for 50 frames, then rising 0.4 in 6 frames, which is 4 units a second.
        cena.rodar(61);
        Assert.Equal(-1, espinhos.transform.position.y, 0.05);
        cena.rodar(60);
        float embaixo = espinhos.transform.position.y;
        Assert.True(embaixo < -2);
        cena.rodar(50);
        Assert.Equal(embaixo, espinhos.transform.position.y);
        cena.rodar(14);
        float subindo = espinhos.transform.position.y;
        cena.rodar(6);
        Assert.Equal(subindo + 0.4f, espinhos.transform.position.y, 0.01);

        // The hero starts with 3 lives; the first spikes placed on it cost one, and the second
        // set, placed while it is still invincible, costs none.
        novos_espinhos(Vector3.zero);
        cena.rodar(1);
        Assert.Equal(2, cena.heroi.vida_atual);
        novos_espinhos(Vector3.zero);
        cena.rodar(1);
        Assert.Equal(2, cena.heroi.vida_atual);
    }

    [Fact]
    public void laminas_vao_e_voltam_girando_e_ferem_a_cada_toque()
    {
        var cena = teclado();
        var laminas = objeto("laminas", new Vector3(0, 0, 4), typeof(laminas), typeof(BoxCollider)).GetComponent<laminas>();
        laminas.lamina = objeto("lamina", Vector3.zero);
        laminas.lamina.transform.parent = laminas.transform;
        objeto("ponto1", new Vector3(0, 0, 4), typeof(BoxCollider));
        objeto("ponto2", new Vector3(0, 0, -4), typeof(BoxCollider));
        cena.rodar(30);
        // ponto1 and ponto2 are created by name only, not assigned to any laminas field; 3 units
        // in 30 frames is 6 units a second, the size of velocidade checked next.
        Assert.Equal(1, laminas.transform.position.z, 0.05);
        Assert.Equal(-180, laminas.velocidade_giro, 1);
        cena.rodar(60);
        Assert.Equal(-6, laminas.velocidade);
        Assert.True(laminas.velocidade_giro > 0);
        // The hero in the blades' path loses two lives in 150 frames, going from 3 to 1.
        cena.rodar(60);
        Assert.Equal(1, cena.heroi.vida_atual);
    }

    static leao novo_leao()
    {
        var leao = objeto("leao", new Vector3(0, 0, 5), typeof(Animator));
        leao.transform.rotation = Quaternion.Euler(0, 180, 0);
        var boca = objeto("boca", new Vector3(0, 0.5f, 4.5f));
        boca.transform.parent = leao.transform;
        // The leao script sits on the fireball itself, tagged bola_fogo, a tag the hero tests show
        // to cost a life on contact.
        var bola = Cena.criar("bola_fogo", "bola_fogo", boca.transform.position, typeof(leao), typeof(BoxCollider));
        bola.transform.parent = leao.transform;
        bola.transform.localScale = new Vector3(0.6f, 0.6f, 1.5f);
        var fogo = objeto("fogo", bola.transform.position);
        fogo.transform.parent = bola.transform;
        fogo.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
        var script = bola.GetComponent<leao>();
        script.boca = boca;
        script.bola_fogo = bola;
        script.fogo = fogo;
        return script;
    }

    [Fact]
    public void leao_cospe_fogo_que_some_e_volta_a_boca()
    {
        var cena = teclado();
        var leao = novo_leao();
        // Speed starts at 1 per second and grows 1 per second: 1.5 after the first second.
        cena.rodar(60);
        Assert.Equal(1.5f, leao.distancia_boca, 0.05);
        Assert.Equal(3, cena.heroi.vida_atual);
        cena.rodar(90);
        Assert.Equal(2, cena.heroi.vida_atual);
        Assert.True(leao.distancia_boca >= leao.limite_distancia);
        while (!leao.bola_viva) cena.rodar(1);
        // When bola_viva turns true the ball is back at the mouth with width 0; the next loop
        // waits until it clears, by which time the ball has regrown to the scale set in novo_leao.
        Assert.Equal(0, leao.bola_fogo.transform.localScale.x);
        Assert.Equal(leao.boca.transform.position, leao.bola_fogo.transform.position);
        while (leao.bola_viva) cena.rodar(1);
        Assert.Equal(new Vector3(0.6f, 0.6f, 1.5f), leao.bola_fogo.transform.localScale);
        cena.rodar(60);
        Assert.Equal(1.5f, leao.distancia_boca, 0.05);

        // Against a raised shield the ball shrinks away where it meets the hero.
        cena = teclado();
        cena.pegar("escudo_bau");
        cena.hud.mobile_defesa();
        cena.rodar(1);
        leao = novo_leao();
        while (!leao.defendeu) cena.rodar(1);
        // With the shield up the ball stops short of limite_distancia, and when defendeu clears a
        // new ball is live and no life was lost.
        Assert.True(leao.distancia_boca < leao.limite_distancia);
        while (leao.defendeu) cena.rodar(1);
        Assert.True(leao.bola_viva);
        Assert.Equal(3, cena.heroi.vida_atual);
    }

    static teia nova_teia(string nome, Vector3 posicao)
    {
        var teia = Cena.criar(nome, "teia", posicao, typeof(teia), typeof(BoxCollider)).GetComponent<teia>();
        // Twelve pairs: the first named web and fogo, the rest web1 to web11 and fogo1 to fogo11,
        // each fire piece starting inactive.
        for (int i = 0; i < 12; i++)
        {
            string fim = i == 0 ? "" : i.ToString();
            var web = objeto("web" + fim, posicao);
            var fogo = objeto("fogo" + fim, posicao);
            web.transform.parent = fogo.transform.parent = teia.transform;
            fogo.SetActive(false);
            // Reflection fills the teia field of the same name; for a name with no public field
            // GetField returns null and the call throws.
            typeof(teia).GetField("web" + fim).SetValue(teia, web);
            typeof(teia).GetField("fogo" + fim).SetValue(teia, fogo);
        }
        return teia;
    }

    [Fact]
    public void teia_prende_o_passo_e_queima_com_o_fogo()
    {
        var cena = teclado();
        nova_teia("teia", new Vector3(3, 0, 0));
        cena.andar(60);
        // The hero's velocidade is 2.5 normally, 1 inside the web, and 2.5 again after walking on
        // past it.
        Assert.Equal(1, cena.heroi.velocidade);
        cena.andar(120);
        Assert.Equal(2.5f, cena.heroi.velocidade);

        cena.acender_tocha();
        cena.rodar(50);
        // With the torch lit, this web 1.8 ahead is reached within 30 frames: fogo and fogo11,
        // first and last, both light, and 60 frames later the web is gone.
        var queima = nova_teia("teia_queima", cena.player.transform.position + new Vector3(1.8f, 0, 0));
        cena.andar(30);
        Assert.True(queima.fogo.activeSelf && queima.fogo11.activeSelf);
        cena.rodar(60);
        Assert.Null(GameObject.Find("teia_queima"));
    }

    [Fact]
    public void objeto_quebra_com_a_espada_e_deixa_um_coracao()
    {
        var cena = teclado();
        cena.heroi.vida_atual = 2;
        cena.pegar("espada_player");
        var vaso = objeto("vaso", new Vector3(0, 0, 1.2f), typeof(objetos_destrutivos), typeof(MeshRenderer), typeof(BoxCollider), typeof(AudioSource));
        var quebra = vaso.GetComponent<objetos_destrutivos>();
        quebra.objeto_original = vaso;
        quebra.objeto_destruido = objeto("cacos", vaso.transform.position);
        quebra.coracao = Cena.criar("coracao", "Untagged", vaso.transform.position, typeof(BoxCollider));
        quebra.nada = objeto("nada", vaso.transform.position);
        // The shards, heart and empty drop start inactive; the hit hides the vase and shows the
        // shards, and the draw then picks the heart or nada.
        quebra.objeto_destruido.SetActive(false);
        quebra.coracao.SetActive(false);
        quebra.nada.SetActive(false);
        // With this seed the draw comes to a heart (7) before nothing (5).
        Random.InitState(1);
        cena.hud.mobile_ataque();
        cena.rodar(2);
        Assert.False(vaso.GetComponent<MeshRenderer>().enabled || vaso.GetComponent<BoxCollider>().enabled);
        Assert.True(quebra.objeto_destruido.activeSelf);
        cena.rodar(90);
        Assert.Null(GameObject.Find("cacos"));
        Assert.True(quebra.coracao.activeSelf);
        Assert.False(quebra.nada.activeSelf);
        cena.rodar(300);
        Assert.Null(GameObject.Find("vaso"));

        // Walking forward into the heart left at the vase's place takes it: lives go from 2 to 3
        // and the heart is hidden.
        Input.SetAxis("Vertical", 1);
        cena.rodar(20);
        Assert.Equal(3, cena.heroi.vida_atual);
        Assert.False(quebra.coracao.activeSelf);
    }

    [Fact]
    public void espinhos_param_na_pausa()
    {
        var cena = teclado();
        var espinhos = novos_espinhos(new Vector3(5, 0, 0));
        cena.rodar(30);
        cena.apertar(KeyCode.Escape);
        float onde = espinhos.transform.position.y;
        cena.rodar(60);
        Assert.Equal(onde, espinhos.transform.position.y);
    }
}
