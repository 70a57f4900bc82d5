// Runs a cockpit panel's own scripts in node with a small stand-in for jQuery and the DOM, then a
// test's script. Standard input is the JSON [scripts, ids of the panel's fixed markup, test script].
// An id exists once that markup or markup the scripts add holds it; only a plain "#id" selector
// finds it. A handler bound straight to an element that was not there yet never fires; one bound
// on the document fires for every matching element. What goes to X-Plane is kept in `sent`.
const vm = require('vm'), fs = require('fs');
const [scripts, present, test] = JSON.parse(fs.readFileSync(0, 'utf8'));
const ids = new Set(present), handlers = [], sent = [], placed = {}, ready = [], errors = [], elements = {};
const found = sel => typeof sel === 'string' && /^#[\w-]+$/.test(sel) && ids.has(sel.slice(1));
const element = id => elements[id] = elements[id] || {
    id, value: '', addEventListener: (ev, fn) => handlers.push({ ev, sel: '#' + id, fn, bound: true })
};
const document = { getElementById: id => ids.has(id) ? element(id) : null };

function wrap(sel) {
    const self = new Proxy(function () { }, {
        get(target, key) {
            switch (key) {
                case 'ready': return fn => { ready.push(fn); return self; };
                case 'on': return (ev, a, b) => {
                    handlers.push(typeof a === 'string' ? { ev, sel: a, fn: b } : { ev, sel, fn: a, bound: found(sel) });
                    return self;
                };
                case 'append': case 'html': return markup => {
                    if (found(sel)) {
                        (placed[sel] = placed[sel] || []).push(String(markup));
                        for (const m of String(markup).matchAll(/id="([^"]+)"/g)) ids.add(m[1]);
                    }
                    return self;
                };
                case 'render': return data => '<div id="' + data.item.id + '"></div>';
                case 'val': return () => sel && sel.value;
                case 'length': return found(sel) ? 1 : 0;
                default: return typeof key === 'symbol' ? undefined : () => self;
            }
        }
    });
    return self;
}

const $ = sel => typeof sel === 'function' ? (ready.push(sel), wrap()) : wrap(sel);
$.each = (list, fn) => { for (const k of Object.keys(list)) fn.call(list[k], Array.isArray(list) ? +k : k, list[k]); };
$.grep = (list, fn) => list.filter(fn);
$.get = $.getJSON = $.post = () => wrap();

// the user changes an element: the handlers that would see it run, with the element as this
function fire(ev, sel, value) {
    const el = element(sel.slice(1));
    el.value = value;
    for (const h of handlers)
        if (h.sel === sel && h.ev.split(' ').includes(ev) && h.bound !== false) h.fn.call(el, { target: el });
}

const send = (type, a, b) => sent.push([type, a, b]);
const context = {
    $, jQuery: $, document, fire, sent, placed, errors, JSON, Number, String, parseInt, parseFloat, Math,
    console: { log() { } }, localStorage: { getItem: () => null, setItem() { } }, stored_data: {},
    Knob: function () { this.update = () => { }; }, Ui: { P1: function () { } },
    sendXPCommand: c => send('command', c), sendXPCommandArray: l => (l || []).forEach(c => send('command', c)),
    sendXPSetValue: (d, v) => send('value', d, v),
    DevExpress: { utils: { readyCallbacks: { add: fn => ready.push(fn) } }, data: { AspNet: { createStore: () => ({}) } } }
};
context.window = context;
vm.createContext(context);
for (const script of scripts) try { vm.runInContext(script, context); } catch (e) { errors.push(String(e)); }
for (const fn of ready) try { fn.call(document); } catch (e) { errors.push(String(e)); }
console.log(JSON.stringify(vm.runInContext(test, context)));
