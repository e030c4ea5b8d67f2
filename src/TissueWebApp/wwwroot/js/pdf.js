// Print items (/records, /allokation): downloads a PDF made on the server.
window.pdfDownload = async function (name, streamRef) {
    const url = URL.createObjectURL(new Blob([await streamRef.arrayBuffer()], { type: 'application/pdf' }));
    const link = document.createElement('a');
    link.href = url;
    link.download = name;
    link.click();
    URL.revokeObjectURL(url);
};
