// Stand-in for the jQuery tabSlideOut plug-in (not on npm): $(panel).tabSlideOut(options) makes
// a side panel, and "open", "close" and "toggle" show and hide it.
(function ($) {
    $.fn.tabSlideOut = function (command) {
        return this.each(function () {
            var panel = $(this);
            if (command === "open") panel.show();
            else if (command === "close") panel.hide();
            else if (command === "toggle") panel.toggle();
            else if (command && command.onLoadSlideOut === false) panel.hide();
        });
    };
})(jQuery);
