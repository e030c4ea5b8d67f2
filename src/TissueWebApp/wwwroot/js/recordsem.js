// Recipients page (RecordsBaseEm): the comment links and the keys typed in the comment editor call
// back into the page through the DotNetObjectReference it registers; scroll(gridId, rowIndex) brings
// a grid row into view (any other call goes to the browser's own window.scroll).
window.registerCommentHandler = function (dotNetRef) {
    window.commentHandlerRef = dotNetRef;
    if (window.commentHandlerRegistered) return;
    window.commentHandlerRegistered = true;
    document.addEventListener('click', function (e) {
        var link = e.target.closest && e.target.closest('.comment-delete, .comment-restore');
        if (!link) return;
        e.preventDefault();
        var method = link.classList.contains('comment-delete') ? 'triggerCommentDeletion' : 'triggerCommentRestore';
        window.commentHandlerRef.invokeMethodAsync(method, link.dataset.id);
    });
    document.addEventListener('keyup', function (e) {
        if (!e.target.closest || !e.target.closest('.comment-editor')) return;
        window.commentHandlerRef.invokeMethodAsync('includeCommentEditorKeyInputObserver',
            { key: e.key, code: e.code, ctrlKey: e.ctrlKey, shiftKey: e.shiftKey, altKey: e.altKey, metaKey: e.metaKey, repeat: e.repeat, type: e.type });
    });
};

(function () {
    var builtInScroll = window.scroll;
    window.scroll = function (gridId, rowIndex) {
        if (typeof gridId !== 'string') return builtInScroll.apply(window, arguments);
        var rows = document.querySelectorAll('#' + gridId + ' tr.sf-row');
        if (rowIndex >= 0 && rows[rowIndex]) rows[rowIndex].scrollIntoView({ block: 'nearest' });
    };
})();
