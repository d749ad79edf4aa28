/* LanraVexGallery lightbox: opens a gallery's media item in an overlay; js/smb.init.js binds the clicks. Plain JavaScript. */
var smb = (function () {
    var settings = {}, galleries = {};

    function element(tag, className, parent) {
        var e = document.createElement(tag);
        if (className) e.className = className;
        if (parent) parent.appendChild(e);
        return e;
    }

    function media(item, parent) {
        var e;
        if (item.type === 'video' && (item.videoType === '3' || item.videoType === '4')) {
            e = element('iframe', 'smb-media', parent);
            e.src = item.videoType === '3' ? 'https://www.youtube.com/embed/' + item.resource : 'https://player.vimeo.com/video/' + item.resource;
            e.width = item.width; e.height = item.height;
            e.setAttribute('allowfullscreen', 'allowfullscreen');
        } else if (item.type === 'audio') {
            e = element('audio', 'smb-media', parent);
            e.controls = true; e.src = item.resource;
        } else {
            e = element('img', 'smb-media', parent);
            e.src = item.resource; e.alt = item.title;
        }
    }

    function open(gallery, item) {
        var overlay = element('div', 'smb-overlay', document.body), box = element('div', 'smb-box', overlay);
        var close = element('button', 'smb-close', box);
        close.type = 'button'; close.innerHTML = '&times;'; close.title = 'Close';
        close.onclick = function () { document.body.removeChild(overlay); };
        media(item, box);
        if (item.title) element('div', 'smb-title', box).textContent = item.title;
        if (item.description) element('div', 'smb-description', box).textContent = item.description;
        var data = settings[gallery.moduleID] || {};
        if (data.showUploaderInfo && item.uploaded) element('div', 'smb-uploaded', box).textContent = item.uploaded;
        if (item.downloadUrl) {
            var download = element('a', 'smb-download', box);
            download.href = item.downloadUrl; download.textContent = 'Download';
        }
    }

    return {
        galleries: galleries,
        open: open,
        data: function (moduleID, data) { settings[moduleID] = data; },
        init: function (gallery) {
            galleries[gallery.containerID] = gallery;
            if (gallery.autoOpen && gallery.items[gallery.openPosition]) open(gallery, gallery.items[gallery.openPosition]);
        }
    };
})();
