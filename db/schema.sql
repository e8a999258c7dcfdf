-- Esquema do banco: as tabelas, sequências e funções que os serviços usam, só com as colunas
-- que o código lê ou grava.

create schema if not exists integracao;

-- Importação EDI ---------------------------------------------------------------------------

create table ediprogramacao (
    sequencia int primary key,
    grupo int not null, empresa int not null, filial int not null, unidade int not null,
    codigoedi int not null, tipoimportacao int not null, ativoinativo int not null,
    cnpjcpfcodigo text, diretorioorigemimportacao text, diretoriodestino text, diretoriobackup text,
    usuarioimportacao int
);

create table ediprogramacao_log (
    id bigserial primary key, sequencia int not null, mensagem text, dtinc timestamp
);

create table ediprocessado (
    identificacao text primary key, dtinc timestamp default now()
);

create sequence pre_notafiscalsimples_seq;

create table pre_notafiscalsimples (
    id bigint primary key,
    grupo int not null, empresa int not null, filial int not null, unidade int not null,
    diferenciadorsequencia int not null default 0,
    fornecedor text, numero int, dtemissao timestamp not null, veiculo text, marcador numeric,
    condicaopagamento int, formapagamento int, motorista text, tipofrota int,
    empresalocado int, filiallocado int, unidadelocado int, cnpjcpfcodigoveiculo text,
    filialproprietaria int, tipocombustivel int, dtinc timestamp, tipodocumento int not null,
    codigousuario int, usuarioemissor int, semaforo int, dtentrada timestamp,
    valorapagar numeric, valortotal numeric, valorunitario numeric, pubrad numeric,
    moedautilizada int, valordesconto numeric, status int, quantidadetotalcombustivel numeric,
    complementodescricaoproduto text, dtprocessamento timestamp
);

-- Marcadores calculados no processamento. Ficam fora da pré-nota: os erros do processamento
-- gravam a situação da pré-nota em outra conexão, que não pode esperar pela transação.
create table pre_notafiscalsimples_marcador (
    idnota bigint primary key, cavalo text, marcadoranterior numeric, diferencamarcador numeric
);

create table pre_notafiscalsimples_item (
    idnota bigint not null, sequenciaitem int not null,
    grupo int not null, empresa int not null, filial int not null, unidade int not null,
    diferenciadorsequencia int not null, dtinc timestamp,
    produto text, grupoproduto text, subgrupoproduto text, basepara int, reduzido int, centrocusto int,
    tipocombustivel int not null default 0, complementodescricaoproduto text,
    quantidade numeric, valorunitario numeric, valortotal numeric, valordesconto numeric, bombacombustivel int,
    primary key (idnota, sequenciaitem)
);

create table pre_notafiscalsimples_erro (
    id bigserial primary key, idnota bigint not null, sequenciaitem int, codigoerro int,
    mensagem text, dtinc timestamp
);

create table unidade_parametro (
    grupo int, empresa int, filial int, unidade int, tipodocumento int,
    condicaopagamento int, diferenciadornumeropadrao int not null,
    primary key (grupo, empresa, filial, unidade, tipodocumento)
);

create table empresa_parametro (
    grupo int, empresa int, tipodocumento int,
    buscarmotorista int, utilizarcentrocustoedictf int, valorutilizaredictf int, reduzido1 int,
    primary key (grupo, empresa, tipodocumento)
);

create table empresa_configuracao (
    grupo int, empresa int, checarduplicidadenotafiscalentrada int,
    primary key (grupo, empresa)
);

create table cadastro (
    cnpjcpfcodigo text primary key, nome text
);

create table cadastro_vinculo_parametrotipodocumento (
    grupo int, empresa int, cnpjcpfcodigo text, tipocadastro int, tipodocumento int,
    formapagamento1 int, produtopadraoimportacaopedagio text, grupoprodutopadraoimportacaopedagio text,
    subgrupoprodutopadraoimportacaopedagio text, baseparaimportacaopedagio int,
    reduzidoimportacaopedagio int, centrocustoimportacaopedagio int,
    primary key (grupo, empresa, cnpjcpfcodigo, tipocadastro, tipodocumento)
);

create table cadastro_vinculo_parametro (
    grupo int, empresa int, cnpjcpfcodigo text, tipocadastro int,
    primary key (grupo, empresa, cnpjcpfcodigo, tipocadastro)
);

create table veiculo (
    codigo text primary key, tipoveiculo text, empresalocado int, filiallocado int, unidadelocado int,
    tipofrota int, proprietario text, filial int, centrocusto int, mediaconsumofabrica numeric,
    cavalo text, hodometro numeric, kmlimite numeric
);

create table tipoveiculo_centrocusto (
    tipoveiculo text, sequencia int, dtinc timestamp, dtalt timestamp, grupo int,
    empresalocado int, filiallocado int, unidadelocado int, centrocusto int,
    primary key (tipoveiculo, sequencia)
);

create table veiculo_motorista (
    grupo int, empresa int, veiculo text, motorista text,
    primary key (grupo, empresa, veiculo)
);

create table produto (
    grupo int, empresa int, codigo text, tipocombustivel int not null default 0,
    primary key (grupo, empresa, codigo)
);

create table produto_clifor_fornecedor (
    grupo int, empresa int, cnpjcpfcodigo text, produtoorigem int, produto text,
    primary key (grupo, empresa, cnpjcpfcodigo, produtoorigem)
);

create table produto_agrupamento (
    grupo int, empresa int, produto text, grupoproduto text, subgrupoproduto text,
    reduzido int, centrocusto int, basepara int,
    primary key (grupo, empresa, produto)
);

create table notafiscalentrada (
    grupo int, empresa int, fornecedor text, numero int, dtemissao timestamp
);

create table planoconta_habilitado_centrocusto (
    grupo int, empresa int, reduzido int, centrocusto int,
    primary key (grupo, empresa, reduzido, centrocusto)
);

create table moeda (
    codigo int primary key, padrao int
);

create table moeda_cambio (
    moeda int, dtcambio date, valor numeric,
    primary key (moeda, dtcambio)
);

create table notafiscalsimples (
    grupo int, empresa int, filial int, unidade int, diferenciadorsequencia int, sequencia int,
    tipodocumento int not null, idprenota bigint, fornecedor text, numero int, dtemissao timestamp,
    dtentrada timestamp, veiculo text, motorista text, marcador numeric, valortotal numeric,
    valordesconto numeric, quantidade numeric, kmrodado numeric, mediaconsumo numeric, custokm numeric,
    primary key (grupo, empresa, filial, unidade, diferenciadorsequencia, sequencia)
);

create table notafiscalsimples_item (
    grupo int, empresa int, filial int, unidade int, diferenciadorsequencia int, sequencia int, sequenciaitem int,
    tipodocumento int not null, dtinc timestamp, dtalt timestamp, bombacombustivel int, produto text, cor int,
    tamanho text, departamento text, secao text, localizacao text, grupoproduto text, subgrupoproduto text,
    tipo int, basepara int, quantidade numeric, valorunitariomoedautilizada numeric,
    valordescontomoedautilizada numeric, valortotalmoedautilizada numeric, valorunitario numeric,
    valordesconto numeric, valortotal numeric, reduzido int, centrocusto int, percdesconto numeric,
    complementodescricaoproduto text, tipocombustivel int not null, marcadorbombacombustivel numeric,
    quantidadeestoque numeric, compoesomentecustoacertoviagem int, combustivelrefrigeracaopara int not null,
    valorunitariocustomedio numeric, valortotalcustomedio numeric, equipamentorefrigeracao text,
    ratearcentrocusto int not null, usuarioliberacaovalordivergentecontratoparceria int,
    dtliberacaovalordivergentecontratoparceria timestamp, usuarioliberacaofornecedorsemcontratoparceria int,
    dtliberacaofornecedorsemcontratoparceria timestamp,
    primary key (grupo, empresa, filial, unidade, diferenciadorsequencia, sequencia, sequenciaitem)
);

create table bloqueiocontabilidade (
    grupo int, empresa int, dtbloqueio date not null,
    primary key (grupo, empresa)
);

create table bloqueiocontabilidade_usuario (
    grupo int, empresa int, usuario int,
    primary key (grupo, empresa, usuario)
);

create table bombacombustivel (
    grupo int, empresa int, codigo int, marcador numeric not null default 0,
    primary key (grupo, empresa, codigo)
);

create table pneu (
    grupo int, empresa int, codigo text, veiculo text, kmrodado numeric not null default 0, idultimanota bigint,
    primary key (grupo, empresa, codigo)
);

create table contapagar (
    id bigserial primary key, grupo int, empresa int, filial int, unidade int,
    diferenciadorsequencia int, sequencia int, fornecedor text, numero int, dtemissao timestamp,
    dtvencimento date, valor numeric, reduzido int, formapagamento int
);

-- Log dos serviços -------------------------------------------------------------------------

create table logservico (
    id bigserial primary key, dtinc timestamp not null, codigoservico int not null, tipo int not null,
    metodo text, mensagem text, exceptioncontext text, excecao text, tipodocumento int,
    grupo int, empresa int, filial int, unidade int, diferenciadornumero int, serie int, numero bigint, sequencia int
);

-- Geração automática do manifesto ----------------------------------------------------------

create table gerardocumentoautomatico (
    sequencia int primary key, rotina int not null, situacao int not null default 0,
    grupo int not null, empresa int not null, filial int not null, unidade int not null,
    agrupador int, diferenciadornumero int, serie int, numero int, usuariocodigoemissor int, tipodocumento int,
    coleta int
);

create table gerardocumentoautomatico_log (
    id bigserial primary key, dtinc timestamp not null, severidade int not null, codigoservico int not null,
    sequencia int not null, rotina int not null, metodo text, mensagem text, usuario int, tipodocumento int,
    grupo int, empresa int, filial int, unidade int, diferenciadornumero int, serie int, numero bigint
);

create table coleta (
    grupo int, empresa int, filial int, unidade int, numero int,
    veiculo text, motorista text, afretar int not null default 0, trajeto int,
    codigoadministradorapef int, categoriaveiculo int,
    primary key (grupo, empresa, filial, unidade, numero)
);

create table manifesto (
    grupo int, empresa int, filial int, unidade int, diferenciadornumero int, serie int, numero int,
    veiculo text, motorista text, dtemissao timestamp, filialafretamento int, unidadeafretamento int,
    diferenciadornumeroafretamento int, numeroafretamento int, trajeto int, codigoadministradorapef int,
    filialcoleta int, unidadecoleta int, numerocoleta int,
    primary key (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero)
);

create table afretamento (
    grupo int, empresa int, filial int, unidade int, diferenciadornumero int, numero int,
    veiculo text, valorvalepedagio numeric,
    primary key (grupo, empresa, filial, unidade, diferenciadornumero, numero)
);

-- Financeiro: registro de boletos ----------------------------------------------------------

create table fatura (
    grupo int, empresa int, filial int, unidade int, sequencia int,
    numero int, banco int, agencia text, conta text, codigocedente text, modalidadecobranca int,
    valor numeric, dtemissao timestamp, dtvencimento timestamp, cnpjcpfcodigo text, nomepagador text,
    primary key (grupo, empresa, filial, unidade, sequencia)
);

create table banco_conta_cedente (
    grupo int, empresa int, banco int, agencia text, conta text, codigocedente text,
    modalidadecobranca int, nossonumeroinicial text, carteira int, variacaocarteira int, idcadastrointegracao bigint,
    primary key (grupo, empresa, banco, agencia, conta, codigocedente)
);

create table integracao.tipointegracao (
    id int primary key, descricao text not null, dtinc timestamp not null default now(), dtalt timestamp,
    habilitarhomologacao int not null default 0, exigirurlwebservice int not null default 0,
    exigirusuario int not null default 0, exigirsenha int not null default 0, exigirtoken int not null default 0,
    exigircodigotransportadora int not null default 0, exigirgefucompleto int not null default 0,
    urlwebserviceproducao text, urlwebservicehomologacao text, ativoinativo int not null default 1,
    exigircnpj int not null default 0, urlwebservicetokenproducao text, urlwebservicetokenhomologacao text,
    exigiremail int not null default 0, exibircodigoclientevinculoedi int not null default 0,
    exigirftp int not null default 0, habilitartelaselecaoveiculo int not null default 0, exigirdiretorio int,
    alterardescricaousuario text, alterardescricaosenha text, exibirteladocumento int not null default 0,
    exibirtelanotafiscalbaixada int not null default 0, exibirtelaxml int not null default 0,
    exigirwstipoautenticacao int not null default 0, idprocessointegracao int not null default 0,
    exportacaoarquivo int not null default 0
);

create table integracao.cadastrointegracao (
    id bigint primary key, tipointegracao int not null, ambiente int not null,
    clientid text, clientsecret text, applicationkey text, token text, dtvalidadetoken timestamp
);

-- Autenticação do serviço de integração ----------------------------------------------------

create table aboutjetclass (
    id int primary key, usuarioavawsintegracao text, senhaavawsintegracao text
);

create table empresa (
    grupo int, codigo int, cnpj text, ativoinativo int,
    primary key (grupo, codigo)
);

create table dratevioi_empresa_configuracao (
    grupo int, empresa int, tokenacessoservico text, tokenacessoupdocs text,
    primary key (grupo, empresa)
);

create table filial (
    grupo int, empresa int, codigo int, cnpj text,
    primary key (grupo, empresa, codigo)
);

-- Funções do processamento da nota simplificada ----------------------------------------------

-- "S" quando a emissão cai num período bloqueado e o usuário não está liberado.
create function fnc_verifica_bloqueio_contabilidade(p_grupo int, p_empresa int, p_dtemissao timestamp, p_usuario int)
returns table (usuariopossuiacessoespecial text, mensagem text) language sql as $$
    select case when b.grupo is not null and u.usuario is null then 'S' else 'N' end,
           case when b.grupo is not null and u.usuario is null
                then 'Período contábil bloqueado até ' || to_char(b.dtbloqueio, 'DD/MM/YYYY') || ' para a emissão de ' || to_char(p_dtemissao, 'DD/MM/YYYY') || '.' end
      from (select 1) x
      left join bloqueiocontabilidade b on b.grupo = p_grupo and b.empresa = p_empresa and p_dtemissao::date <= b.dtbloqueio
      left join bloqueiocontabilidade_usuario u on u.grupo = p_grupo and u.empresa = p_empresa and u.usuario = p_usuario
$$;

-- Guarda o cavalo (unidade tratora) do veículo da pré-nota.
create function fnc_busca_cavalo(p_id bigint) returns void language sql as $$
    insert into pre_notafiscalsimples_marcador (idnota, cavalo)
    select p.id, v.cavalo from pre_notafiscalsimples p left join veiculo v on v.codigo = p.veiculo where p.id = p_id
    on conflict (idnota) do update set cavalo = excluded.cavalo
$$;

-- Último marcador do veículo (ou do seu cavalo): o da última nota, senão o hodômetro.
create function fnc_busca_marcador_veiculo(p_id bigint, p_diferenciador int, p_sequencia int)
returns table (marcador numeric) language sql as $$
    select coalesce((select max(n.marcador) from notafiscalsimples n
                      where n.grupo = p.grupo and n.empresa = p.empresa and n.veiculo = coalesce(m.cavalo, p.veiculo)),
                    (select v.hodometro from veiculo v where v.codigo = coalesce(m.cavalo, p.veiculo)))
      from pre_notafiscalsimples p left join pre_notafiscalsimples_marcador m on m.idnota = p.id where p.id = p_id
$$;

create function fnc_calcula_diferenca(p_id bigint, p_marcadoranterior numeric) returns void language sql as $$
    insert into pre_notafiscalsimples_marcador (idnota, marcadoranterior, diferencamarcador)
    select id, p_marcadoranterior, marcador - p_marcadoranterior from pre_notafiscalsimples where id = p_id
    on conflict (idnota) do update set marcadoranterior = excluded.marcadoranterior, diferencamarcador = excluded.diferencamarcador
$$;

-- Soma a quantidade abastecida ao marcador da bomba interna.
create function fnc_verifica_marcacao_bomba(p_id bigint, p_bomba int) returns void language sql as $$
    update bombacombustivel b set marcador = b.marcador + coalesce(p.quantidadetotalcombustivel, 0)
      from pre_notafiscalsimples p where p.id = p_id and b.grupo = p.grupo and b.empresa = p.empresa and b.codigo = p_bomba
$$;

-- Soma aos pneus do veículo o km rodado da nota, uma vez por nota.
create function fnc_atualiza_movimento_pneu(p_id bigint, p_veiculo text, p_diferenciador int, p_sequencia int, p_sequenciaitem int)
returns void language sql as $$
    update pneu n set kmrodado = n.kmrodado + coalesce(m.diferencamarcador, 0), idultimanota = p_id
      from pre_notafiscalsimples p left join pre_notafiscalsimples_marcador m on m.idnota = p.id
     where p.id = p_id and n.grupo = p.grupo and n.empresa = p.empresa and n.veiculo = p_veiculo
       and n.idultimanota is distinct from p_id
$$;

create function fnc_calcula_notafiscalsimplesinterna(p_id bigint, p_diferenciador int, p_sequencia int, p_mediaconsumofabrica numeric, p_marcador numeric)
returns table (quantidade numeric, kmrodado numeric, mediaconsumo numeric) language sql as $$
    select q.quantidade, m.diferencamarcador, round(m.diferencamarcador / nullif(q.quantidade, 0), 2)
      from pre_notafiscalsimples_marcador m,
           (select sum(i.quantidade) quantidade from pre_notafiscalsimples_item i where i.idnota = p_id) q
     where m.idnota = p_id
$$;

create function fnc_calcula_notafiscalsimplesexterna(p_id bigint, p_diferenciador int, p_sequencia int, p_mediaconsumofabrica numeric, p_marcador numeric)
returns table (valortotal numeric, custokm numeric) language sql as $$
    select t.valortotal, round(t.valortotal / nullif(m.diferencamarcador, 0), 4)
      from (select sum(i.valortotal) valortotal from pre_notafiscalsimples_item i where i.idnota = p_id) t
      left join pre_notafiscalsimples_marcador m on m.idnota = p_id
$$;

-- Conta a pagar da nota: vencimento na emissão mais os dias da condição de pagamento.
create function fnc_gera_contaapagar(p_id bigint, p_diferenciador int, p_sequencia int, p_reduzido int)
returns void language sql as $$
    insert into contapagar (grupo, empresa, filial, unidade, diferenciadorsequencia, sequencia, fornecedor, numero,
                            dtemissao, dtvencimento, valor, reduzido, formapagamento)
    select grupo, empresa, filial, unidade, p_diferenciador, p_sequencia, fornecedor, numero,
           dtemissao, dtemissao::date + coalesce(condicaopagamento, 0), valorapagar, p_reduzido, formapagamento
      from pre_notafiscalsimples where id = p_id
$$;

-- Mensagem quando o km rodado passa o limite do veículo; vazia quando não passa.
create function fnc_bloqueiokm_maior(p_id bigint, p_diferenciador int, p_sequencia int, p_marcador numeric)
returns table (mensagem text) language sql as $$
    select case when m.diferencamarcador > v.kmlimite
                then 'Km rodado ' || m.diferencamarcador || ' maior que o limite de ' || v.kmlimite || ' km do veículo ' || v.codigo || '.'
                else '' end
      from pre_notafiscalsimples p
      left join pre_notafiscalsimples_marcador m on m.idnota = p.id
      left join veiculo v on v.codigo = p.veiculo
     where p.id = p_id
$$;

-- Leva o hodômetro do veículo (ou do cavalo) ao marcador da nota; um marcador menor que o
-- anterior não é aceito.
create function fnc_recalcula_hodometro(p_id bigint, p_diferenciador int, p_sequencia int) returns void language plpgsql as $$
declare
    v_marcador numeric;
    v_anterior numeric;
    v_veiculo text;
begin
    select p.marcador, m.marcadoranterior, coalesce(m.cavalo, p.veiculo) into v_marcador, v_anterior, v_veiculo
      from pre_notafiscalsimples p left join pre_notafiscalsimples_marcador m on m.idnota = p.id where p.id = p_id;
    if v_marcador < v_anterior then
        raise exception 'Marcador % menor que o último marcador % do veículo %.', v_marcador, v_anterior, v_veiculo;
    end if;
    update veiculo set hodometro = greatest(coalesce(hodometro, 0), v_marcador) where codigo = v_veiculo and v_marcador is not null;
end
$$;

-- Semáforo do consumo: 1 (verde) na média de fábrica ou acima, 2 (vermelho) abaixo.
create function fnc_troca_semaforo(p_id bigint, p_diferenciador int, p_sequencia int) returns void language sql as $$
    update pre_notafiscalsimples p
       set semaforo = case when m.diferencamarcador / nullif(p.quantidadetotalcombustivel, 0) < v.mediaconsumofabrica then 2 else 1 end
      from veiculo v, pre_notafiscalsimples_marcador m
     where p.id = p_id and v.codigo = p.veiculo and m.idnota = p.id
$$;

-- Fecha o processamento da pré-nota.
create function fnc_processa_nota(p_id bigint, p_diferenciador int, p_sequencia int) returns void language sql as $$
    update pre_notafiscalsimples set dtprocessamento = now() where id = p_id
$$;

-- Geração do manifesto de carga a partir da coleta do pedido de geração automática -----------
-- Com numero "0" (agrupador 1) o manifesto ganha o próximo número da série 1; senão usa o
-- diferenciador, a série e o número dados. Coleta a afretar gera também o afretamento, e o vale
-- pedágio é buscado quando ela tem trajeto e administradora. Uma recusa volta com erro e
-- mensagem, e o pedido fica com situacao 2; gerado, com situacao 1.
create function fnc_gerar_manifesto_apartir_coleta(p_grupo text, p_empresa text, p_filial text, p_unidade text, p_diferenciadornumero text,
                                                   p_serie text, p_numero text, p_filialcoleta text, p_unidadecoleta text, p_usuario text,
                                                   p_sequencia text)
returns table (erro boolean, mensagem text, exceptioncontext text, mensagemadvertencia text, mensagemerro text,
               mensagemadvertenciaafretamento text, mensagemerroafretamento text, buscarpedagioadministradora boolean,
               categoriaveiculoadministradora int, grupo int, empresa int, filial int, unidade int, diferenciadornumero int, serie int, numero int)
language plpgsql as $$
#variable_conflict use_column
declare
    r gerardocumentoautomatico;
    c coleta;
    v_recusa text;
    v_diferenciador int := p_diferenciadornumero::int;
    v_serie int := p_serie::int;
    v_numero int := p_numero::int;
    v_contexto text;
begin
    select * into r from gerardocumentoautomatico g where g.sequencia = p_sequencia::int;
    select * into c from coleta k
     where k.grupo = p_grupo::int and k.empresa = p_empresa::int and k.filial = p_filialcoleta::int and k.unidade = p_unidadecoleta::int and k.numero = r.coleta;
    if r.sequencia is null then
        v_recusa := 'Pedido de geração automática ' || p_sequencia || ' não encontrado.';
    elsif c.numero is null then
        v_recusa := 'Coleta ' || coalesce(r.coleta::text, '(não informada)') || ' não encontrada.';
    elsif c.veiculo is null then
        v_recusa := 'Coleta ' || c.numero || ' sem veículo.';
    elsif v_numero = 0 then
        v_diferenciador := 1;
        v_serie := 1;
        select coalesce(max(m.numero), 0) + 1 into v_numero from manifesto m
         where m.grupo = p_grupo::int and m.empresa = p_empresa::int and m.filial = p_filial::int and m.unidade = p_unidade::int
           and m.diferenciadornumero = 1 and m.serie = 1;
    elsif exists (select 1 from manifesto m where m.grupo = p_grupo::int and m.empresa = p_empresa::int and m.filial = p_filial::int
                     and m.unidade = p_unidade::int and m.diferenciadornumero = v_diferenciador and m.serie = v_serie and m.numero = v_numero) then
        v_recusa := 'Manifesto ' || v_numero || ' já existe.';
    end if;

    if v_recusa is not null then
        update gerardocumentoautomatico set situacao = 2 where sequencia = p_sequencia::int;
        return query select true, v_recusa, null::text, null::text, null::text, null::text, null::text, false, 0, 0, 0, 0, 0, 0, 0, 0;
        return;
    end if;

    insert into manifesto (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, veiculo, motorista, dtemissao, trajeto,
                           codigoadministradorapef, filialcoleta, unidadecoleta, numerocoleta,
                           filialafretamento, unidadeafretamento, diferenciadornumeroafretamento, numeroafretamento)
    values (p_grupo::int, p_empresa::int, p_filial::int, p_unidade::int, v_diferenciador, v_serie, v_numero, c.veiculo, c.motorista, now(), c.trajeto,
            c.codigoadministradorapef, c.filial, c.unidade, c.numero,
            case when c.afretar = 1 then p_filial::int end, case when c.afretar = 1 then p_unidade::int end,
            case when c.afretar = 1 then v_diferenciador end, case when c.afretar = 1 then v_numero end);
    if c.afretar = 1 then
        insert into afretamento (grupo, empresa, filial, unidade, diferenciadornumero, numero, veiculo)
        values (p_grupo::int, p_empresa::int, p_filial::int, p_unidade::int, v_diferenciador, v_numero, c.veiculo);
    end if;
    update gerardocumentoautomatico set situacao = 1 where sequencia = p_sequencia::int;

    return query select false, null::text, null::text,
        case when c.motorista is null then 'Coleta ' || c.numero || ' sem motorista.' end,
        null::text,
        case when c.afretar = 1 and (c.trajeto is null or c.codigoadministradorapef is null)
             then 'Afretamento sem trajeto ou administradora: o vale pedágio não será buscado.' end,
        null::text,
        c.afretar = 1 and c.trajeto is not null and c.codigoadministradorapef is not null,
        coalesce(c.categoriaveiculo, 0), p_grupo::int, p_empresa::int, p_filial::int, p_unidade::int, v_diferenciador, v_serie, v_numero;
exception when others then
    get stacked diagnostics v_contexto = pg_exception_context;
    update gerardocumentoautomatico set situacao = 2 where sequencia = p_sequencia::int;
    return query select true, sqlerrm, v_contexto, null::text, null::text, null::text, null::text, false, 0, 0, 0, 0, 0, 0, 0, 0;
end
$$;
