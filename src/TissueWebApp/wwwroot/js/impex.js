// Import/export of settings (/ImportExport): downloads an exported file, reads the file chosen for import.
window.impex = {
    download: function (name, text) {
        const link = document.createElement('a');
        link.href = URL.createObjectURL(new Blob([text], { type: 'application/xml' }));
        link.download = name;
        link.click();
        URL.revokeObjectURL(link.href);
    },
    readFile: async function (input) {
        return input && input.files.length ? await input.files[0].text() : null;
    }
};
