// Attachments of a form (/records): hands a stored file to the browser.
window.attachments = {
    open: function (name, content) {
        const link = document.createElement('a');
        link.href = URL.createObjectURL(new Blob([content]));
        link.download = name;
        link.click();
        URL.revokeObjectURL(link.href);
    }
};
