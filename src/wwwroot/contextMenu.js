export function getBoundingClientRect(elementId) {
    return document.getElementById(elementId).getBoundingClientRect();
}

export function getDimensions() {
    return { width: window.innerWidth, height: window.innerHeight };
}
