// Stand-in for the jim-knopf knob library (not on npm): Knob(input, ui) keeps the range input as
// the control the user turns, update(value) sets its value; Ui.P1 is the look, which the plain
// range input does not need.
(function (window) {
    function Knob(input, ui) {
        this.input = input;
        this.ui = ui;
        if (input) input.classList.add("knob-standin");
    }
    Knob.prototype.update = function (value) {
        if (this.input) this.input.value = value;
    };
    window.Knob = Knob;
    window.Ui = { P1: function () { } };
})(window);
