// Stand-in for the movingBoxes jQuery plugin, which no registry serves: it shows a slider's panels in one row,
// scrolled to startPanel (counted from 1).
$.fn.movingBoxes = function (options) {
  return this.each(function () {
    var slider = $(this).css({ display: 'flex', overflowX: 'auto', listStyle: 'none', padding: 0 });
    var panel = slider.children().eq((options.startPanel || 1) - 1);
    if (panel.length) slider.scrollLeft(panel.position().left - slider.children().first().position().left);
  });
};
