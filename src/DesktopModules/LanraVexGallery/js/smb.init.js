/* LanraVexGallery lightbox start: a click on a media thumbnail of a gallery opens that item through js/smb.js. Loaded last. */
document.addEventListener('click', function (e) {
    var link = e.target.closest ? e.target.closest('[data-position]') : null;
    if (!link) return;
    for (var id in smb.galleries) {
        var container = document.getElementById(id), item = smb.galleries[id].items[+link.getAttribute('data-position')];
        if (container && item && container.contains(link)) {
            e.preventDefault();
            smb.open(smb.galleries[id], item);
            return;
        }
    }
});
