#!/usr/bin/env python3
"""Writes the placeholder content the game loads (run from src/Content; names from the code's loaders):
opaque mid-grey pictures and sprite sheets, transparent layers drawn over the scene, short silent
sounds, the intro video stand-in and the three XACT engines with every cue asked of them."""
import os, struct

FIGHTERS = 'stickman bigguy stickgirl ant lily j-maik-bot guard fosforo bilto queeve yaatom'.split()
STAGES = 'mars metal stars ice water sewers jungle stickw caves funky lava'.split()
WEATHER = 'bubbles rain blizzard'.split()
SHEETS = 'run jump still punch spunch kick skick block death hurt stilljump falling airblock special1 special2 combo win'.split()
VOICES = 'dying hurting fireball kick punch jump win'.split()
SHOTS = ('fireball rock star planetf slash redfireball forcefield bullet stickball flameball fire bazooka '
         'cube ball cone sword beam').split()
PICTURES = ('graphics/titlescreen backgrounds/blue graphics/gradient_bd backgrounds/planet graphics/controller/a_btn '
            'graphics/controller/b_btn graphics/controller/x_btn graphics/controller/scroll graphics/vs '
            'graphics/menus/menu_strip1 graphics/display/box graphics/display/selected graphics/display/health '
            'graphics/display/bar graphics/display/barEnergy graphics/controller/xbox_controller backgrounds/story_bg '
            'graphics/bailey backgrounds/ending_bg backgrounds/offer backgrounds/options backgrounds/collage '
            'backgrounds/collage2 graphics/select/locked graphics/select/random').split()
OVERLAYS = 'graphics/fx/scomboRip graphics/starshow graphics/fx/hit graphics/fx/bubbles/bubbles'.split()
SOUNDS = 'blocksound bubbles slash hit comboHit ScomboHit supers/grow supers/shrink supers/bigSteps'.split()
BGM_CUES = 'logo startscreen selmusic load story ending credits winnerMusic'.split() + STAGES
SFX_CUES = 'ready menu selected exit rush super fight winner counter'.split()

def seven_bit(n):
    out = b''
    while n >= 0x80:
        out += bytes([n & 0x7F | 0x80]); n >>= 7
    return out + bytes([n])

def net_string(s):
    return seven_bit(len(s)) + s.encode()

def xnb(path, reader, payload):
    body = seven_bit(1) + net_string(reader) + struct.pack('<i', 0) + seven_bit(0) + seven_bit(1) + payload
    write(path + '.xnb', b'XNBd\x05\x00' + struct.pack('<I', 10 + len(body)) + body)

def write(path, data):
    os.makedirs(os.path.dirname(path) or '.', exist_ok=True)
    with open(path, 'wb') as f:
        f.write(data)

def texture(path, w=8, h=8, alpha=255):
    pixels = bytes([128, 128, 128, alpha] if alpha else [0, 0, 0, 0]) * (w * h)
    xnb(path, 'Microsoft.Xna.Framework.Content.Texture2DReader',
        struct.pack('<iIII', 0, w, h, 1) + struct.pack('<I', len(pixels)) + pixels)

RATE, SILENCE = 22050, bytes(2205 * 2)  # 0.1 s of mono 16-bit silence

def sound(path):
    fmt = struct.pack('<HHIIHHH', 1, 1, RATE, RATE * 2, 2, 16, 0)
    xnb(path, 'Microsoft.Xna.Framework.Content.SoundEffectReader',
        struct.pack('<I', len(fmt)) + fmt + struct.pack('<I', len(SILENCE)) + SILENCE + struct.pack('<iii', 0, 0, 100))

def name64(s):
    return s.encode().ljust(64, b'\0')

def xact(folder, engine, cues, bank='Wave Bank'):
    # Global settings: one category, no variables.
    cat = struct.pack('<BHHBHBB', 0xFF, 0, 0, 0, 0, 0xB4, 1)
    names = b'Default\0'
    head = (b'XGSF' + struct.pack('<HHHIIB', 0, 42, 0, 0, 0, 1) + struct.pack('<HHHHHHH', 1, 0, 0, 0, 0, 0, 0)
            + struct.pack('<II', 77, 87) + bytes(16) + struct.pack('<IIIII', 87, 87 + len(names), 0, 0, 0))
    write(os.path.join(folder, engine), head + cat + names)
    # Wave bank: one silent PCM wave.
    fmt = 1 << 2 | RATE << 5 | 2 << 23 | 1 << 31
    data = struct.pack('<ii', 0, 1) + name64(bank) + struct.pack('<iiii', 24, 64, 4, 0) + bytes(8)
    entry = struct.pack('<IIIIII', (len(SILENCE) // 2) << 4, fmt, 0, len(SILENCE), 0, 0)
    write(os.path.join(folder, 'Wave Bank.xwb'), b'WBND' + struct.pack('<ii', 46, 44)
          + struct.pack('<10i', 52, 96, 148, 24, 0, 0, 0, 0, 172, len(SILENCE)) + data + entry + SILENCE)
    # Sound bank: one simple cue and one simple sound a name, every sound playing that wave.
    n, cue_names = len(cues), b''.join(c.encode() + b'\0' for c in cues)
    cues_at = 74 + 64 + 64
    sounds_at = cues_at + 5 * n
    names_at = sounds_at + 12 * n
    head = (b'SDBK' + struct.pack('<HHHIIB', 0, 43, 0, 0, 0, 1) + struct.pack('<HHHHBHHH', n, 0, 0, n, 1, n, len(cue_names), 0)
            + struct.pack('<IIIIIIIIII', cues_at, 0, names_at, 0, 0, 0, 74 + 64, 0, 0, sounds_at))
    simple = b''.join(struct.pack('<BI', 0, sounds_at + 12 * i) for i in range(n))
    snd = struct.pack('<BHBhBHHB', 0, 0, 0xB4, 0, 0, 0, 0, 0) * n
    write(os.path.join(folder, 'Sound Bank.xsb'), head + name64('Sound Bank') + name64(bank) + simple + snd + cue_names)

texture('graphics/Logo', 400, 200)
texture('graphics/menus/select', 400, 600)
for p in PICTURES: texture(p)
for p in OVERLAYS: texture(p, alpha=0)
for c in FIGHTERS:
    for p in ('graphics/action/', 'graphics/select/', 'graphics/display/', 'graphics/story/', 'endings/'): texture(p + c)
    for s in SHEETS: texture('characters/%s/textures/%s' % (c, s), 12, 12)
    for s in VOICES: sound('characters/%s/sounds/%s' % (c, s))
for s in STAGES:
    texture('backgrounds/%s/%s' % (s, s)); texture('backgrounds/%s/%s_floor' % (s, s))
    texture('backgrounds/%s/%s_preview' % (s, s)); texture('backgrounds/%s/%s_fore' % (s, s), alpha=0)
    texture('level_objects/platforms/%s_plat' % s); texture('level_objects/platforms/%s_col' % s)
for w in WEATHER:
    texture('graphics/ambient/%s/textures/%s' % (w, w), alpha=0); sound('graphics/ambient/%s/sounds/%s' % (w, w))
for p in SHOTS:
    texture('graphics/fx/%s/textures/%s' % (p, p), 12, 12)
    sound('graphics/fx/%s/sounds/fireballsound' % p); sound('graphics/fx/%s/sounds/explode' % p)
for s in SOUNDS: sound('sounds/fx/' + s)
xnb('graphics/video/introFMV', 'Microsoft.Xna.Framework.Media.VideoReader, WindowsGame1', struct.pack('<iii', 5000, 64, 36))
xact('sounds/bgm/bgm1', 'bgm.xgs', BGM_CUES)
xact('sounds/fx', 'sfx.xgs', SFX_CUES)
xact('sounds/selectscreen', 'selection.xgs', FIGHTERS)
