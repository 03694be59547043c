#!/usr/bin/env bash
# Inicia o Painel Bloco X aqui: compila, sobe os stand-ins (stubs/iniciar.sh), grava o PDV.xml ao lado
# do programa apontando para o proxy (valores cifrados com o próprio ClsFuncoes.Crypt), guarda o
# certificado de teste no banco (PIN com ClsFuncoes.Crypt2) e abre o FormMenu.
set -euo pipefail
raiz=$(cd "$(dirname "$0")" && pwd)
export LANG=pt_BR.UTF-8 MONO_IOMAP=all
dotnet build "$raiz/BlocoX_PAF_ECF/src/BlocoX_PAF_ECF.csproj" -v q -nologo >/dev/null
bash "$raiz/stubs/iniciar.sh"
export BLOCOX_WS_URL=${BLOCOX_WS_URL:-http://127.0.0.1:${BLOCOX_WS_PORTA:-58080}/wsDfeSiv/BlocoX.asmx}

programa="$raiz/BlocoX_PAF_ECF/src/bin/Debug/net48"
cd "$programa"
cat > /tmp/blocox-config.csx <<'CSX'
using System.Xml.Linq;
using PDVNFCe.Basicos;
new XElement("configuration", new XElement("ServerDB",
    new XElement("Host", ClsFuncoes.Crypt("127.0.0.1")), new XElement("DataBase", ClsFuncoes.Crypt("blocox")),
    new XElement("UserName", ClsFuncoes.Crypt("postgres")), new XElement("Password", ClsFuncoes.Crypt("postgres")),
    new XElement("Port", ClsFuncoes.Crypt("51433")))).Save("PDV.xml");
Console.WriteLine(Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(ClsFuncoes.Crypt2("1234"))));
CSX
pin=$(csharp -r:System.Xml.Linq -r:"$programa/BlocoX_PAF_ECF.exe" /tmp/blocox-config.csx)

PGBIN=$(ls -d /usr/lib/postgresql/*/bin | sort -V | tail -1)
psql_() { "$PGBIN/psql" -h 127.0.0.1 -p "${BLOCOX_PG_PORTA:-55432}" -U postgres -d blocox -v ON_ERROR_STOP=1 -q "$@"; }
if [ "$(psql_ -tAc 'SELECT COUNT(*) FROM PRC_FILIAL')" = 0 ]; then
    psql_ -f "$raiz/BlocoX_PAF_ECF/banco/exemplo.sql"
    echo "INSERT INTO PDV_CX_NFCE_CERTIFICADO (CD_CTR, CD_FILIAL, ARQ_CERTIFICADO, PIN_TOKEN) VALUES (1, 1, decode(:'pfx', 'base64'), convert_from(decode(:'pin', 'base64'), 'UTF8'))" |
        psql_ -v pin="$pin" -v pfx="$(base64 -w0 "$raiz/stubs/certificado/teste.pfx")"
fi

if [ -z "${DISPLAY:-}" ]; then
    exec xvfb-run -a -s "-screen 0 1280x900x24" mono BlocoX_PAF_ECF.exe
fi
exec mono BlocoX_PAF_ECF.exe
