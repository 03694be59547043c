#!/usr/bin/env python3
"""STAND-IN for the head-office SQL Server (not part of the product).

A small TCP proxy in front of PostgreSQL that lets the Painel's SQL Server dialect run unchanged:
in the PostgreSQL protocol's Query and Parse messages it rewrites `TOP n` to `LIMIT n` (also inside a
parenthesised subquery), `ISNULL(` to `COALESCE(` and the procedure call `EXECUTE name a,b` to
`CALL name(a,b)`, and it clears the type of text parameters (and
sends their values as text) so that PostgreSQL converts them to the column's type, as SQL Server does.
Everything else passes through as it is.

    python3 sqlserver_proxy.py PORTA_ESCUTA PORTA_POSTGRES
"""
import re
import socket
import struct
import sys
import threading

TOP = re.compile(r"\bSELECT(\s+DISTINCT)?\s+TOP\s+(\d+)\s", re.I)
ISNULL = re.compile(r"\bISNULL\s*\(", re.I)
EXECUTE = re.compile(r"^\s*EXECUTE\s+(\w+)\s*(.*?)[\s;]*$", re.I | re.S)
TEXTO = (25, 1043)  # text, varchar


def fora_de_aspas(sql):
    """Returns sql with the content of '...' literals blanked out, same length."""
    return re.sub(r"'(?:[^']|'')*'", lambda m: "'" + " " * (len(m.group(0)) - 2) + "'", sql)


def reescreve(sql):
    sql = ISNULL.sub("COALESCE(", sql)
    sql = EXECUTE.sub(r"CALL \1(\2)", sql)
    while True:
        limpo = fora_de_aspas(sql)
        m = TOP.search(limpo)
        if not m:
            return sql
        # the end of the SELECT: the ')' that closes the level where TOP stands, or the statement end
        nivel, fim = 0, len(limpo.rstrip().rstrip(";").rstrip())
        for i in range(m.end(), fim):
            if limpo[i] == "(":
                nivel += 1
            elif limpo[i] == ")":
                if nivel == 0:
                    fim = i
                    break
                nivel -= 1
        sql = sql[:m.start()] + "SELECT" + (m.group(1) or "") + " " + sql[m.end():fim] + " LIMIT " + m.group(2) + sql[fim:]


def le(sock, n):
    dados = b""
    while len(dados) < n:
        parte = sock.recv(n - len(dados))
        if not parte:
            raise ConnectionError
        dados += parte
    return dados


def cstr(dados, pos):
    fim = dados.index(b"\0", pos)
    return dados[pos:fim], fim + 1


class Sessao:
    def __init__(self, cliente, servidor):
        self.cliente, self.servidor = cliente, servidor
        self.sem_tipo = {}  # statement name -> indices of parameters sent without type

    def parse(self, corpo):
        nome, pos = cstr(corpo, 0)
        sql, pos = cstr(corpo, pos)
        n = struct.unpack_from("!h", corpo, pos)[0]
        oids = list(struct.unpack_from("!%dI" % n, corpo, pos + 2))
        self.sem_tipo[nome] = [i for i, oid in enumerate(oids) if oid in TEXTO]
        oids = [0 if oid in TEXTO else oid for oid in oids]
        sql = reescreve(sql.decode("utf-8")).encode("utf-8")
        return nome + b"\0" + sql + b"\0" + struct.pack("!h%dI" % n, n, *oids) + corpo[pos + 2 + 4 * n:]

    def bind(self, corpo):
        portal, pos = cstr(corpo, 0)
        nome, pos = cstr(corpo, pos)
        indices = self.sem_tipo.get(nome)
        if not indices:
            return corpo
        nfmt = struct.unpack_from("!h", corpo, pos)[0]
        fmts = list(struct.unpack_from("!%dh" % nfmt, corpo, pos + 2))
        resto = corpo[pos + 2 + 2 * nfmt:]
        nparam = struct.unpack_from("!h", resto, 0)[0]
        fmts = fmts * nparam if nfmt == 1 else (fmts or [0] * nparam)
        for i in indices:
            if i < nparam:
                fmts[i] = 0
        return portal + b"\0" + nome + b"\0" + struct.pack("!h%dh" % nparam, nparam, *fmts) + resto

    def cliente_para_servidor(self):
        try:
            while True:  # startup: SSLRequest/GSSENCRequest are answered with one byte
                tamanho = struct.unpack("!i", le(self.cliente, 4))[0]
                corpo = le(self.cliente, tamanho - 4)
                self.servidor.sendall(struct.pack("!i", tamanho) + corpo)
                if struct.unpack_from("!i", corpo)[0] not in (80877103, 80877104):
                    break
                self.cliente.sendall(le(self.servidor, 1))
            threading.Thread(target=self.servidor_para_cliente, daemon=True).start()
            while True:
                tipo = le(self.cliente, 1)
                corpo = le(self.cliente, struct.unpack("!i", le(self.cliente, 4))[0] - 4)
                if tipo == b"Q":
                    corpo = reescreve(corpo[:-1].decode("utf-8")).encode("utf-8") + b"\0"
                elif tipo == b"P":
                    corpo = self.parse(corpo)
                elif tipo == b"B":
                    corpo = self.bind(corpo)
                self.servidor.sendall(tipo + struct.pack("!i", len(corpo) + 4) + corpo)
        except (ConnectionError, OSError):
            pass
        finally:
            self.fecha()

    def servidor_para_cliente(self):
        try:
            while True:
                dados = self.servidor.recv(65536)
                if not dados:
                    break
                self.cliente.sendall(dados)
        except OSError:
            pass
        finally:
            self.fecha()

    def fecha(self):
        for sock in (self.cliente, self.servidor):
            try:
                sock.shutdown(socket.SHUT_RDWR)
            except OSError:
                pass
            sock.close()


def main():
    porta, porta_pg = int(sys.argv[1]), int(sys.argv[2])
    escuta = socket.socket()
    escuta.setsockopt(socket.SOL_SOCKET, socket.SO_REUSEADDR, 1)
    escuta.bind(("127.0.0.1", porta))
    escuta.listen(16)
    while True:
        cliente, _ = escuta.accept()
        servidor = socket.create_connection(("127.0.0.1", porta_pg))
        threading.Thread(target=Sessao(cliente, servidor).cliente_para_servidor, daemon=True).start()


if __name__ == "__main__":
    main()
