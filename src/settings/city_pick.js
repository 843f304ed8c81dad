// City picker of the city pages: fills the select from the region dictionary. A city sets hfId to the empty Guid
// (a new area; an empty hfId with "open nationwide" ticked means the country), a province to "0000" (all its
// cities); an area being edited keeps its own id.
function addCity(id, level, name) {
    document.getElementById('selCity').add(new Option(level == 1 ? name + '（全省）' : '\u3000' + name, (level == 1 ? 'p' : '') + id));
}
function pickCity(v) {
    var hfId = document.getElementById('hfId');
    if (!/[1-9a-f]/.test(hfId.value)) { hfId.value = v.charAt(0) == 'p' ? '0000' : '00000000-0000-0000-0000-000000000000'; }
    document.getElementById('hfCity').value = v.replace('p', '');
}
