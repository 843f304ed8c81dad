#!/usr/bin/env python3
"""Writes db/schema.sql from the model classes (src/RENVENIX/Content/Model): one table per class that has an id
property, named like the class, with a column per simple property. Views (V_*) are in db/views.sql.
Run after changing a model: python3 scripts/schema.py"""
import os, re, glob

ROOT = os.path.join(os.path.dirname(os.path.abspath(__file__)), '..')
TYPES = {
    'int': 'int not null default 0', 'long': 'bigint not null default 0', 'short': 'smallint not null default 0',
    'byte': 'tinyint unsigned not null default 0', 'bool': 'tinyint(1) not null default 0',
    'decimal': 'decimal(18,2) not null default 0', 'double': 'double not null default 0', 'float': 'float not null default 0',
    'DateTime': 'datetime null', 'Guid': 'char(36) null', 'TimeSpan': 'time null', 'string': 'text null',
}
NULLABLE = {'int': 'int null', 'long': 'bigint null', 'short': 'smallint null', 'byte': 'tinyint unsigned null',
            'bool': 'tinyint(1) null', 'decimal': 'decimal(18,2) null', 'double': 'double null', 'float': 'float null',
            'DateTime': 'datetime null', 'Guid': 'char(36) null', 'TimeSpan': 'time null'}
# Rows saved in one loop and read back in the order of this time: it keeps fractions of a second (SQL Server's datetime does).
FINE_TIMES = {('SubjetAnswerd', 'createTime')}
PROP = re.compile(r'^\s*(\[[^\]]*\]\s*)*public\s+(?:virtual\s+)?([\w.]+\??)\s+(\w+)\s*\{\s*get;', re.M)

classes = {}
for path in sorted(glob.glob(os.path.join(ROOT, 'src/RENVENIX/Content/Model/**/*.cs'), recursive=True)):
    text = open(path, encoding='utf-8-sig').read()
    for m in re.finditer(r'public\s+(?:partial\s+)?class\s+(\w+)\s*(?::\s*([\w.]+))?[^{]*\{', text):
        depth, i = 1, m.end()
        while depth and i < len(text):
            depth += {'{': 1, '}': -1}.get(text[i], 0)
            i += 1
        body = text[m.end():i]
        props = []
        for p in PROP.finditer(body):
            attrs, typ, name = p.group(1) or '', p.group(2), p.group(3)
            if 'ResultColumn' in attrs or 'Ignore' in attrs:
                continue
            props.append((typ.replace('System.', ''), name))
        entry = classes.setdefault(m.group(1), {'base': None, 'props': []})
        entry['base'] = entry['base'] or m.group(2)
        entry['props'] += [p for p in props if p not in entry['props']]

def all_props(name):
    c = classes[name]
    base = c['base'].split('.')[-1] if c['base'] else None
    return (all_props(base) if base in classes else []) + c['props']

out = ['-- Written by scripts/schema.py from the model classes; edit the models, not this file.',
       'create function getdate() returns datetime return now();',
       'create function iif(c int, a decimal(18,4), b decimal(18,4)) returns decimal(18,4) return if(c, a, b);', '']
for name in sorted(classes, key=str.lower):
    props = all_props(name)
    key = next((p for p in props if p[1].lower() == 'id'), None)
    if name.startswith('V_') or key is None:
        continue
    cols, seen = [], set()
    for typ, col in props:
        if col.lower() in seen:
            continue
        seen.add(col.lower())
        nullable = typ.endswith('?')
        base = typ.rstrip('?')
        if (base not in TYPES) and base not in NULLABLE:
            continue
        if (typ, col) == key:
            sql = {'int': 'int not null auto_increment', 'long': 'bigint not null auto_increment',
                   'Guid': 'char(36) not null', 'string': 'varchar(64) not null'}[base]
            cols.append('  [%s] %s primary key' % (col, sql))
        else:
            sql = NULLABLE[base] if nullable else TYPES[base]
            if base == 'decimal' and re.search(r'(lat|lng)$', col, re.I):
                sql = sql.replace('(18,2)', '(18,6)')  # coordinates keep 6 decimals
            if (name, col) in FINE_TIMES:
                sql = sql.replace('datetime', 'datetime(6)')
            cols.append('  [%s] %s' % (col, sql))
    out.append('create table [%s] (\n%s\n);\n' % (name, ',\n'.join(cols)))
open(os.path.join(ROOT, 'db/schema.sql'), 'w').write('\n'.join(out))
