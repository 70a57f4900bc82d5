// Stand-in for the jQuery tabSlideOut plug-in (not on npm): $(panel).tabSlideOut("open") shows
// the side panel.
(function ($) {
    $.fn.tabSlideOut = function (command) {
        return this.each(function () {
            if (command === "open") $(this).show();
        });
    };
})(jQuery);
